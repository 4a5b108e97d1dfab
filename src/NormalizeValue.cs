using UnityEngine;

public class NormalizeValue : MonoBehaviour
{
    //overload functions can be done
    public static float Normalize(float input, float min, float max)
    {
        // Maps min..max onto 0..1, e.g. 80 in 70..90 gives 0.5; min equal to max divides by zero.
        float x = (input - min) / (max - min);
        x = Mathf.Clamp(x, 0, 1);
        return x;
    }
    public static float Normalize(float input, float min, float max, bool inverse)
    {
        float x = 0;
        if (!inverse)
        {
            x = (input - min) / (max - min);
        }
        else
        {
            // The inverse flips the result, e.g. 75 in 70..90 gives 0.75.
            x = 1 - ((input - min) / (max - min));
        }

        x = Mathf.Clamp(x, 0, 1);
        return x;
    }
    //input would be a normalized value 0-1 FOR a specific set of max and min, f(0.3f,70f,90f)
    public static float DeNormalize(float normalVal, float min, float max)
    {
        // Opposite of Normalize without clamping, e.g. 0.3 in 70..90 gives 76.
        return normalVal * (max - min) + min;
    }
}
