using System;
using UnityEngine;

/// <summary>
/// Per-platform build counters that are reset whenever the bundle version string changes.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "BuildVersionControlInfo", menuName = "Settings/BuildVersionInfo", order = 3)]
public class BuildVersionControl : ScriptableObject
{
    [SerializeField]
    private int iOSDevelopmentVersion;
    [SerializeField]
    private int androidDevelopmentVersion;
    [SerializeField]
    private string currentBundleVersion = string.Empty;

    public int DevelopmentVersion
    {
        get
        {
#if UNITY_IOS
            return iOSDevelopmentVersion;
#else
            return androidDevelopmentVersion;
#endif
        }
    }

    public string BundleVersion
    {
        get
        {
            return currentBundleVersion;
        }
    }

    public void OnNewIOSBuild(string bundleVersion)
    {
        resetDevelopmentCodeOnNewVersion(bundleVersion);

        iOSDevelopmentVersion++;
    }

    public void OnNewAndroidBuild(string bundleVersion)
    {
        resetDevelopmentCodeOnNewVersion(bundleVersion);

        androidDevelopmentVersion++;
    }

    private void resetDevelopmentCodeOnNewVersion(string bundleVersion)
    {
        // A new bundle version resets both counters to 0 before the increment, so the first build
        // of a version is numbered 1.
        if (string.IsNullOrEmpty(currentBundleVersion) || currentBundleVersion != bundleVersion)
        {
            currentBundleVersion = bundleVersion;
            androidDevelopmentVersion = 0;
            iOSDevelopmentVersion = 0;
        }
    }
}
