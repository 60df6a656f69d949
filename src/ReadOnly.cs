/*
 * Declares two empty property attributes; BrandingData's name field uses ReadOnly.
 */
using UnityEngine;

public class ReadOnly : PropertyAttribute {
}

public class ShowOnly : PropertyAttribute {
}
