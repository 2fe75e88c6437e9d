/*
 * Backs a settings window. At Start it loads the music, sound and sensitivity levels from RpgData
 * into the sliders and highlights the button for the stored quality. The write-only properties
 * push slider values straight to RpgData. A quality choice is held in lazyQuality and reaches
 * RpgData only through SetSelectedQualityLevel. SetQualityLevel opens the restart window when the
 * choice differs from the stored level, and SetCurrentQualityView resets the buttons to the stored
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindowTabController : MonoBehaviour {

    public Slider musicSlider;
    public Slider soundSlider;
    public Slider sensitivitySlider;

    public GameObject restartWindow;

    // Use this for initialization
    void Start ()
    {
        musicSlider.value = RpgData.MusicLevel;
        soundSlider.value = RpgData.SoundLevel;
        sensitivitySlider.value = RpgData.TurnSensitivity;

        setStartQualityView(RpgData.QualityLevel);
    }

    public float SetMusic
    {
        set { RpgData.MusicLevel = value; }
    }

    public float SetSound
    {
        set { RpgData.SoundLevel = value; }
    }

    public float SetSensitivity
    {
        set { RpgData.TurnSensitivity = value; }
    }

    public QualityController.LevelOfQuality lazyQuality
    {
        get;
        private set;
    }

    public void SetSelectedQualityLevel()
    {
        RpgData.QualityLevel = lazyQuality;
    }

    public void SetQualityLevel(int value)
    {
        // The int is cast to the enum by its numeric value, with no range check.
        lazyQuality = (QualityController.LevelOfQuality) value;

        if(lazyQuality != RpgData.QualityLevel)
        {
            restartWindow.SetActive(true);
        }
    }

    public void SetCurrentQualityView()
    {
        setStartQualityView(RpgData.QualityLevel);
    }

    void setStartQualityView(QualityController.LevelOfQuality level)
    {
        // LOW, MID and HIGH map to buttons 0, 1 and 2; any other level logs an error and leaves
        // the buttons unchanged.
        switch (level)
        {
            case QualityController.LevelOfQuality.LOW:
                GetComponent<BottomButtonGroupController>().SetPressed(0);
                break;

            case QualityController.LevelOfQuality.MID:
                GetComponent<BottomButtonGroupController>().SetPressed(1);
                break;

            case QualityController.LevelOfQuality.HIGH:
                GetComponent<BottomButtonGroupController>().SetPressed(2);
                break;

            default:
                Debug.LogError("Incorect quality level");
                break;
        }
    }
}
