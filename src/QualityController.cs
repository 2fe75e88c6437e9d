/*
 * At startup, caps the frame rate at 60 and applies the saved RpgData quality choice as a
 * QualitySettings level.
 */
using UnityEngine;

public class QualityController : MonoBehaviour
{

    const int highDistance = 150;
    const int midDistance = 100;
    const int lowDistance = 50;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        ChooseQuality(RpgData.QualityLevel);
    }


    void ChooseQuality(LevelOfQuality levelOfQuality)
    {
        // LOW, MID and HIGH map to levels 0, 1 and 2 in the project's quality list; any other
        // value only logs an error.
        switch (levelOfQuality)
        {
            case LevelOfQuality.LOW:
                QualitySettings.SetQualityLevel(0);
                break;

            case LevelOfQuality.MID:
                QualitySettings.SetQualityLevel(1);
                break;
            case LevelOfQuality.HIGH:
                QualitySettings.SetQualityLevel(2);
                break;
            default:
                Debug.LogError("No such LeveOfQuality");
                break;
        }
    }

    public enum LevelOfQuality
    {
        LOW,
        MID,
        HIGH
    }
}
