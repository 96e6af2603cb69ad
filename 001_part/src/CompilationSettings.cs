/*
 * Holds two static flags that stay false until other code sets them.
 */
using UnityEngine;

public class CompilationSettings : MonoBehaviour {
    public static bool AMAZON;
    public static bool WINDOWS_PHONE;
  
};
