/*
 * Draws a UI sprite over each visible UIWorldSpaceSpriteComponent. Components come from their
 * add/remove events and the static list, and are held in parallel arrays. Each FixedUpdate
 * recomputes their data, projects it through camera3D, and sizes, tints and places a pooled UI
 * image under canvasUISpawnRoot. Arrays and pool are released on disable or destroy and rebuilt
 * from the static list on enable.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.UI;
using Unity.Mathematics;
using TMPro;

public class UIWorldSpaceSpriteManager : MonoBehaviour
{
	public static UIWorldSpaceSpriteManager instance;

	public Camera camera3D;
	public Camera camera2D;
	public UnityEngine.Experimental.Rendering.Universal.PixelPerfectCamera pixelPerfectCamera;
	public Transform canvasUISpawnRoot;
	public float canvasUIDepth = 0.1f;
	public GameObject spritePrefab;
	Sprite spritePrefabSprite;

	public int batchCount = 1;

	List<GameObject> spritePool = new List<GameObject>();
	List<RectTransform> spritePoolRectTransforms = new List<RectTransform>();
	List<Image> spritePoolImages = new List<Image>();
	List<TextMeshProUGUI> spriteNames = new List<TextMeshProUGUI>();

	/// <summary>
	/// Number of live entries; slots at count and above in the arrays below are stale.
	/// </summary>
	int count;
	/// <summary>
	/// componentFromIndex, uiWorldSpaceSpriteData and positionsUISpaceMinMax are parallel: entry i
	/// in each belongs to the same component.
	/// </summary>
	UIWorldSpaceSpriteComponent[] componentFromIndex;
	NativeArray<UIWorldSpaceSpriteComponent.UIWorldSpaceSpriteData> uiWorldSpaceSpriteData;

	NativeArray<float4> positionsUISpaceMinMax;

	/// <summary>
	/// Index of the next pool entry to hand out this step; pool entries below it are the active
	/// ones.
	/// </summary>
	int spritePoolNextIndex = 0;

	private void OnEnable()
	{
		instance = this;
		SubscribeUIWorldSpaceSpriteComponentAddRemove();
	}

	private void OnDisable()
	{
		UnsubscribeUIWorldSpaceSpriteComponentAddRemove();
		instance = null;
		Dispose();
	}

	private void SubscribeUIWorldSpaceSpriteComponentAddRemove()
	{
		UIWorldSpaceSpriteComponent.OnAdd += OnUIWorldSpaceSpriteComponentAdd;
		UIWorldSpaceSpriteComponent.OnRemove += OnUIWorldSpaceSpriteComponentRemove;

		// Components enabled before this manager subscribed raised OnAdd with no listener, so they
		// are picked up from the static list here.
		for (int i = 0, iLen = UIWorldSpaceSpriteComponent.instances.Count; i < iLen; ++i)
		{
			Add(UIWorldSpaceSpriteComponent.instances[i]);
		}
	}

	private void UnsubscribeUIWorldSpaceSpriteComponentAddRemove()
	{
		UIWorldSpaceSpriteComponent.OnAdd -= OnUIWorldSpaceSpriteComponentAdd;
		UIWorldSpaceSpriteComponent.OnRemove -= OnUIWorldSpaceSpriteComponentRemove;
	}

	private void OnUIWorldSpaceSpriteComponentAdd(UIWorldSpaceSpriteComponent instance)
	{
		Add(instance);
	}

	private void OnUIWorldSpaceSpriteComponentRemove(UIWorldSpaceSpriteComponent instance)
	{
		Remove(instance);
	}


	void Clear()
	{
		count = 0;
	}

	void Add(UIWorldSpaceSpriteComponent instance)
	{
		// All three arrays are grown through these helpers before slot count is written, the
		// native ones with Persistent allocation.
		NativeArrayUtils.ArrayEnsureCapacity(ref componentFromIndex, count + 1);
		NativeArrayUtils.NativeArrayEnsureCapacity(ref uiWorldSpaceSpriteData, count + 1, Allocator.Persistent);
		NativeArrayUtils.NativeArrayEnsureCapacity(ref positionsUISpaceMinMax, count + 1, Allocator.Persistent);

		componentFromIndex[count] = instance;
		uiWorldSpaceSpriteData[count] = instance.ComputeUIWorldSpaceSpriteData();
		positionsUISpaceMinMax[count] = float4.zero;

		count++;
	}

	void RemoveAt(int index)
	{
		// Removal moves the last entry into the freed slot, so order is not kept: removing index 1
		// of 4 moves entry 3 to 1 and leaves count at 3. Removing the last entry only lowers
		// count.
		if (index + 1 < count)
		{
			componentFromIndex[index] = componentFromIndex[count - 1];
			uiWorldSpaceSpriteData[index] = uiWorldSpaceSpriteData[count - 1];
			positionsUISpaceMinMax[index] = positionsUISpaceMinMax[count - 1];
		}

		count--;
	}

	void Remove(UIWorldSpaceSpriteComponent instance)
	{
		var index = IndexOf(instance);
		RemoveAt(index);
	}

	private int IndexOf(UIWorldSpaceSpriteComponent instance)
	{
		int result = -1;
		for (int i = 0; i < count; ++i)
		{
			if (componentFromIndex[i] == instance)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	private void OnDestroy()
	{
		Dispose();
	}

	void Dispose()
	{
		if (componentFromIndex != null)
		{
			componentFromIndex = null;
		}
		Clear();
		// IsCreated skips arrays already released, as when OnDestroy runs after OnDisable has
		// disposed them.
		if (uiWorldSpaceSpriteData.IsCreated)
		{
			uiWorldSpaceSpriteData.Dispose();
		}
		if (positionsUISpaceMinMax.IsCreated)
		{
			positionsUISpaceMinMax.Dispose();
		}
		// Pooled sprites are destroyed from the end, and the cached prefab sprite is dropped so
		// EnsureSpritePool reads it again.
		while (spritePool.Count > 0)
		{
			GameObject spriteGameObject = spritePool[spritePool.Count - 1];
			spritePool.RemoveAt(spritePool.Count - 1);
			Destroy(spriteGameObject);
		}
		spritePoolNextIndex = 0;
		spritePoolRectTransforms.Clear();
		spritePoolImages.Clear();
		spriteNames.Clear();
		spritePrefabSprite = null;

	}

	void EnsureSpritePool()
	{
		// The pool grows to match count but never shrinks; each new object starts inactive, and
		// its RectTransform, Image and child text are cached at the same index.
		while (spritePool.Count < count)
		{
			spritePool.Add(Instantiate(spritePrefab, canvasUISpawnRoot));
			spritePoolRectTransforms.Add(spritePool[spritePool.Count - 1].GetComponent<RectTransform>());
			spritePoolImages.Add(spritePool[spritePool.Count - 1].GetComponent<Image>());
			spriteNames.Add(spritePool[spritePool.Count - 1].GetComponentInChildren<TextMeshProUGUI>());
			spritePool[spritePool.Count - 1].SetActive(false);
			// The sprite of the first pooled Image becomes the default for components with no
			// spriteOverride.
			if (spritePrefabSprite == null)
			{
				spritePrefabSprite = spritePoolImages[spritePool.Count - 1].sprite;
			}
		}
	}

	void ClearSpritePool()
	{
		for (int i = 0; i < spritePoolNextIndex; ++i)
		{
			spritePool[i].SetActive(false);
		}
		spritePoolNextIndex = 0;
	}

	void GetSpritePoolNext(out GameObject spriteGameObject, out RectTransform spriteRectTransform, out Image spriteImage, out TextMeshProUGUI spriteName)
	{
		spriteGameObject = spritePool[spritePoolNextIndex];
		spriteRectTransform = spritePoolRectTransforms[spritePoolNextIndex];
		spriteImage = spritePoolImages[spritePoolNextIndex];
		spriteGameObject.SetActive(true);
		spriteName = spriteNames[spritePoolNextIndex];
		spritePoolNextIndex++;
	}

	void FixedUpdate()
	{
		// The pool is grown before anything is handed out, so GetSpritePoolNext has an entry for
		// each component even when all are visible.
		EnsureSpritePool();
		ClearSpritePool();

		if (count == 0)
			return;

		for (int a = 0; a < count; ++a)
		{
			// Data is recomputed every step, so moved origins and changed settings are picked up.
			uiWorldSpaceSpriteData[a] = componentFromIndex[a].ComputeUIWorldSpaceSpriteData();
		}
		for (int i = 0; i < count; ++i)
		{
			float3 positionSS = camera3D.WorldToScreenPoint(uiWorldSpaceSpriteData[i].positionWS);
			// Dividing by the camera's pixel size gives 0..1 across the screen; a point behind the
			// camera (negative depth) or outside that range gets no sprite.
			float2 positionUISpace = positionSS.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);

			if (positionSS.z < 0f || positionUISpace.x < 0 || positionUISpace.y < 0 || positionUISpace.x > 1 || positionUISpace.y > 1)
				continue;

			// Fade is 1 up to distanceFadeMin and 0 at distanceFadeMax, linear between. With min
			// 1000, max 2000 and depth 1500 it is 0.5, and at 2000 or beyond the sprite is
			// skipped.
			float fadeByDist = 1f - math.saturate((positionSS.z - uiWorldSpaceSpriteData[i].distanceFadeMin) / (uiWorldSpaceSpriteData[i].distanceFadeMax - uiWorldSpaceSpriteData[i].distanceFadeMin));
			if (fadeByDist < 0.00001f)
				continue;

			// For Meters mode the box comes from projecting points one radius along the camera's
			// right and up axes on each side, each clamped to the screen.
			float3 positionPlusRightWS = uiWorldSpaceSpriteData[i].positionWS + (float3)camera3D.transform.right * uiWorldSpaceSpriteData[i].radius;
			float3 positionPlusRightSS = camera3D.WorldToScreenPoint(positionPlusRightWS);
			float2 positionUISpacePlusRight = positionPlusRightSS.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);
			positionUISpacePlusRight = math.saturate(positionUISpacePlusRight);

			float3 positionMinusRightWS = uiWorldSpaceSpriteData[i].positionWS + (float3)camera3D.transform.right * -uiWorldSpaceSpriteData[i].radius;
			float3 positionMinusRightSS = camera3D.WorldToScreenPoint(positionMinusRightWS);
			float2 positionUISpaceMinusRight = positionMinusRightSS.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);
			positionUISpaceMinusRight = math.saturate(positionUISpaceMinusRight);

			float3 positionPlusUpWS = uiWorldSpaceSpriteData[i].positionWS + (float3)camera3D.transform.up * uiWorldSpaceSpriteData[i].radius;
			float3 positionPlusUpSS = camera3D.WorldToScreenPoint(positionPlusUpWS);
			float2 positionUISpacePlusUp = positionPlusUpSS.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);
			positionUISpacePlusUp = math.saturate(positionUISpacePlusUp);

			float3 positionMinusUpWS = uiWorldSpaceSpriteData[i].positionWS + (float3)camera3D.transform.up * -uiWorldSpaceSpriteData[i].radius;
			float3 positionMinusUpSS = camera3D.WorldToScreenPoint(positionMinusUpWS);
			float2 positionUISpaceMinusUp = positionMinusUpSS.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);
			positionUISpaceMinusUp = math.saturate(positionUISpaceMinusUp);

			float2 offsetWS_PlusRight = positionUISpacePlusRight - positionUISpace;
			float2 offsetWS_PlusUp = positionUISpacePlusUp - positionUISpace;

			float3 positionWS = uiWorldSpaceSpriteData[i].positionWS;
			float3 positionSS2 = camera3D.WorldToScreenPoint(positionWS);
			float2 positionUISpace2 = positionSS2.xy / new float2(camera3D.pixelWidth, camera3D.pixelHeight);
			positionUISpace2 = math.saturate(positionUISpace2);

			// Meters mode stores the projected box; Pixels mode stores the clamped centre as both
			// corners and widens it below by radius in each direction.
			positionsUISpaceMinMax[i] = uiWorldSpaceSpriteData[i].radiusMode == UIWorldSpaceSpriteComponent.RadiusMode.Meters ? new float4(positionUISpaceMinusRight.x, positionUISpaceMinusUp.y, positionUISpacePlusRight.x, positionUISpacePlusUp.y) : new float4(positionUISpace2.x, positionUISpace2.y, positionUISpace2.x, positionUISpace2.y);
			float2 offsetUISpace = uiWorldSpaceSpriteData[i].radiusMode == UIWorldSpaceSpriteComponent.RadiusMode.Meters ? float2.zero : (float2)(uiWorldSpaceSpriteData[i].radius);

			GetSpritePoolNext(out GameObject spriteGameObject, out RectTransform spriteRectTransform, out Image spriteImage, out TextMeshProUGUI spriteName);
			// UI space 0..1 maps to (u*2-1) times the pixel-perfect reference resolution: u 0.75
			// with refResolutionX 320 gives 160, and u 0.5 gives 0.
			float2 spritePositionCenterCamera2D = ((positionsUISpaceMinMax[i].xy + positionsUISpaceMinMax[i].zw) * 0.5f * 2f - 1) * new float2(pixelPerfectCamera.refResolutionX, pixelPerfectCamera.refResolutionY);
			float2 spritePosPlus = ((positionsUISpaceMinMax[i].zw) * 2f - 1) * new float2(pixelPerfectCamera.refResolutionX, pixelPerfectCamera.refResolutionY) + offsetUISpace;
			float2 spritePosMinus = ((positionsUISpaceMinMax[i].xy) * 2f - 1) * new float2(pixelPerfectCamera.refResolutionX, pixelPerfectCamera.refResolutionY) - offsetUISpace;
			// Size is the mapped max corner minus the mapped min corner; in Pixels mode both
			// corners match, so the size is 2*radius on each axis.
			float2 spriteWidth = spritePosPlus - spritePosMinus;

			spriteRectTransform.localPosition = new float3(spritePositionCenterCamera2D, canvasUIDepth); 
			spriteRectTransform.sizeDelta = spriteWidth;
			spriteImage.color = new Color(uiWorldSpaceSpriteData[i].color.x, uiWorldSpaceSpriteData[i].color.y, uiWorldSpaceSpriteData[i].color.z, uiWorldSpaceSpriteData[i].color.w * fadeByDist);
			// Without spriteOverride the prefab's sprite is drawn Sliced; an override is drawn
			// Simple.
			spriteImage.type = componentFromIndex[i].spriteOverride == null ? Image.Type.Sliced : Image.Type.Simple;
			spriteImage.sprite = componentFromIndex[i].spriteOverride == null ? spritePrefabSprite : componentFromIndex[i].spriteOverride;
			spriteName.text = componentFromIndex[i].spriteName;

		}
	}
}
