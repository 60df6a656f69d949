using UnityEngine;

/// <summary>
/// Reads only the first 3 or 4 elements; shorter arrays throw and extra ones are ignored.
/// </summary>
public static class ArrayExtensions {

    // Converts float array to Vector3
    public static Vector3 ToVector3( this float[] anArray ) {
        return new Vector3(anArray[0], anArray[1], anArray[2]);
    }

    // Converts float array to Color
    public static Color ToColor( this float[] anArray ) {
        return new Color(anArray[0], anArray[1], anArray[2], anArray[3]);
    }

    // Converts float array to Quaternion
    public static Quaternion ToQuaternion( this float[] anArray ) {
        return new Quaternion(anArray[0], anArray[1], anArray[2], anArray[3]);
    }
}

public static class ColorExtensions {

    // Converts Color to float array
    public static float[] ToArray( this Color aColor ) {
        // Order is r, g, b, a, which matches ToColor.
        return new float[] { aColor.r, aColor.g, aColor.b, aColor.a };
    }
}
