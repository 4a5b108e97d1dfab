/*
 * Static numeric helpers that round floats and vectors to a set number of decimals and convert
 * between linear gain and decibels. -144 dB is the floor used for zero in both conversion
 * directions.
 */
using UnityEngine;

public class HelperMethods : MonoBehaviour
{
    public static Vector3 RoundVector(Vector3 vector3, int decimalPlaces = 2)
    {
        if (decimalPlaces == -1)
        {
            return vector3;
        }

        // Builds 10^decimalPlaces by repeated multiplication; e.g. 2 gives 100, so 1.23456 becomes
        // round(123.456)/100 = 1.23. Any other negative count skips the loop and rounds to whole
        // numbers.
        float multiplier = 1;
        for (int i = 0; i < decimalPlaces; i++)
        {
            multiplier *= 10f;
        }
        return new Vector3(
            Mathf.Round(vector3.x * multiplier) / multiplier,
            Mathf.Round(vector3.y * multiplier) / multiplier,
            Mathf.Round(vector3.z * multiplier) / multiplier);
    }

    public static float RoundFloat(float inputVal, int decimalPlaces = 2)
    {
        if (decimalPlaces == -1)
        {
            return inputVal;
        }

        float multiplier = 1;
        for (int i = 0; i < decimalPlaces; i++)
        {
            multiplier *= 10f;
        }
        return Mathf.Round(inputVal * multiplier) / multiplier;
    }

    public static float LinearToDecibel(float value)
    {
        if (value == 0)
            return -144f; // equivalent to -inf in dB (avoid log10(0))
        // e.g. 0.5 gives 20 * log10(0.5), about -6.02 dB.
        return 20f * Mathf.Log10(value);
    }

    public static float DecibelToLinear(float db)
    {
        // Inverse of LinearToDecibel: -6.02 dB gives about 0.5, and anything at or below -144
        // returns exactly 0, so a zero level round-trips.
        return (db <= -144f) ? 0f : Mathf.Pow(10f, db / 20f);
    }
}
