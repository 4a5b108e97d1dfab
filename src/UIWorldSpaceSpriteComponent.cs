/*
 * Marks a world point that should get a screen-space sprite. Enabled components sit in the static
 * instances list and announce themselves through OnAdd and OnRemove. ComputeUIWorldSpaceSpriteData
 * packs their settings and world position into a plain struct for a manager to project.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;

public class UIWorldSpaceSpriteComponent : MonoBehaviour
{
	public static List<UIWorldSpaceSpriteComponent> instances = new List<UIWorldSpaceSpriteComponent>();

	public enum RadiusMode
	{
		Meters,
		Pixels,
	};

	public string spriteName = "";
	public RadiusMode radiusMode;
	public Color color = Color.white;
	public float distanceFadeMin = 1000f;
	public float distanceFadeMax = 2000f;
	public float radius = 1f;
	public float3 originOffsetOS = new float3(0f);
	public Transform originTransform;
	public Sprite spriteOverride;

	public static event System.Action<UIWorldSpaceSpriteComponent> OnAdd;
	public static event System.Action<UIWorldSpaceSpriteComponent> OnRemove;

	private void OnEnable()
	{
		// OnAdd fires before the list insert and OnRemove after the list removal, so a listener
		// never finds this component in instances during its own callback.
		if (OnAdd != null)
			OnAdd(this);
		instances.Add(this);
	}

	private void OnDisable()
	{
		instances.Remove(this);
		if (OnRemove != null)
			OnRemove(this);
	}

	public UIWorldSpaceSpriteData ComputeUIWorldSpaceSpriteData()
	{
		UIWorldSpaceSpriteData result = new UIWorldSpaceSpriteData();
		result.color = new float4(color.r, color.g, color.b, color.a);
		result.distanceFadeMin = distanceFadeMin;
		result.distanceFadeMax = distanceFadeMax;
		result.radiusMode = radiusMode;
		// The radius grows with the largest absolute axis of the origin's world scale: radius 0.5
		// with lossyScale (1, -3, 2) gives 1.5.
		result.radius = radius * Mathf.Max(Mathf.Max(Mathf.Abs(originTransform.lossyScale.x), Mathf.Abs(originTransform.lossyScale.y)), Mathf.Abs(originTransform.lossyScale.z));
		// The offset is in the origin's object space, so its rotation and scale apply.
		result.positionWS = originTransform.TransformPoint(originOffsetOS);
		return result;
	}

	public struct UIWorldSpaceSpriteData
	{
		public float4 color;
		public float distanceFadeMin;
		public float distanceFadeMax;
		public RadiusMode radiusMode;
		public float radius;
		public float3 positionWS;

		public static UIWorldSpaceSpriteData zero = new UIWorldSpaceSpriteData 
		{ 
			color = float4.zero, 
			distanceFadeMin = 0f, 
			distanceFadeMax = 0f, 
			radiusMode = RadiusMode.Pixels, 
			radius = 0f, 
			positionWS = float3.zero 
		};
	};
}
