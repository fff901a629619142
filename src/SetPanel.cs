/*
 * Edits the shared GameData.gameSet from the settings panel: music and effect volumes and toggles,
 * a two-way quality choice, and a reset to defaults. Every handler changes gameSet and then calls
 * RefreshSet. RefreshSet pushes the values back into the widgets, replays background music,
 * applies the quality level and saves, which keeps the widgets and the stored settings in step.
 * ShowPanel stores a callback that the finish button runs after hiding the panel.
 */
using UnityEngine;

public class SetPanel : MonoBehaviour {

    public UISlider musicSlider;

    public UIEventListener musicCloseListener;
    public UIEventListener musicOpenListener;

    public UISlider soundSlider;

    public UIEventListener soundOpenListener;
    public UIEventListener soundCloseListener;

    public UIEventListener lowSprite1Listener;
    public UIEventListener lowSprite2Listener;
    public UIEventListener heighSprite1Listener;
    public UIEventListener heighSprite2Listener;

    public UIEventListener initListener;
    public UIEventListener overSetListener;

    public delegate void DelDoGameSetOver();
    public DelDoGameSetOver doGameSetOver;
	// Use this for initialization
	void Start () {

        // Volume is read only when a drag finishes, not on every slider step.
        musicSlider.onDragFinished = OnMusicSliderChange;
        musicCloseListener.onClick = OnMusicCloseClick;
        musicOpenListener.onClick = OnMusicOpenClick;

        soundSlider.onDragFinished = OnSoundSliderChange;
        soundCloseListener.onClick = OnSoundCloseClick;
        soundOpenListener.onClick = OnSoundOpenClick;

        // Both sprites of each quality choice share one handler.
        lowSprite1Listener.onClick = lowSprite2Listener.onClick = OnLowSpriteClick;
        heighSprite1Listener.onClick = heighSprite2Listener.onClick = OnHeighSpriteClick;

        initListener.onClick = OnInitClick;
        overSetListener.onClick = OnOverSetClick;
    }

    /// <summary>
    /// Reapplies and saves the stored settings each time the panel opens.
    /// </summary>
    void OnEnable() {
        RefreshSet();
    }

    void Update() {

    }
    void OnMusicSliderChange() {
        GameData.gameSet.backgroundVolume = musicSlider.sliderValue;
        // Dragging the slider also switches music on.
        GameData.gameSet.backgroundSoundOn = true;
        RefreshSet();
    }

    /// <summary>
    /// RefreshSet shows the close button only while music is off, so clicking it turns music on;
    /// the open button likewise turns it off.
    /// </summary>
    void OnMusicCloseClick(GameObject temp) {
        GameData.gameSet.backgroundSoundOn = true;
        RefreshSet();
    }

    void OnMusicOpenClick(GameObject temp) {
        GameData.gameSet.backgroundSoundOn = false;
        RefreshSet();
    }
    void OnSoundSliderChange() {
        GameData.gameSet.soundVolume = soundSlider.sliderValue;
        GameData.gameSet.soundOn = true;
        RefreshSet();
    }
    /// <summary>
    /// Same inverted pairing as the music buttons: close switches sound effects on.
    /// </summary>
    void OnSoundCloseClick(GameObject temp) {
        GameData.gameSet.soundOn = true;
        RefreshSet();
    }
    void OnSoundOpenClick(GameObject temp) {
        GameData.gameSet.soundOn = false;
        RefreshSet();
    }
    void OnLowSpriteClick(GameObject temp) {
        // 2 and 3 are used directly as QualitySettings level indices in RefreshSet.
        GameData.gameSet.quality = 2;
        RefreshSet();
    }
    void OnHeighSpriteClick(GameObject temp) {
        GameData.gameSet.quality = 3;
        RefreshSet();
    }
    void OnInitClick(GameObject temp) {
        // A fresh clGameSet brings back its field defaults, which RefreshSet then applies and
        // saves.
        GameData.gameSet = new clGameSet();
        RefreshSet();
    }
    void OnOverSetClick(GameObject temp) {
        gameObject.SetActive(false);
        // The callback is null if the panel was opened without ShowPanel.
        if (doGameSetOver != null) {
            doGameSetOver();
        }
        
    }

    public void ShowPanel(DelDoGameSetOver gameSetOver) {
        doGameSetOver = gameSetOver;
        gameObject.SetActive(true);
    }
    public void RefreshSet() {
        // When music is off the slider shows 0, but backgroundVolume is kept, so switching back on
        // restores the earlier level.
        if (GameData.gameSet.backgroundSoundOn) {
            musicSlider.sliderValue = GameData.gameSet.backgroundVolume;
            musicCloseListener.gameObject.SetActive(false);
            musicOpenListener.gameObject.SetActive(true);
        }
        else {
            musicSlider.sliderValue = 0;
            musicCloseListener.gameObject.SetActive(true);
            musicOpenListener.gameObject.SetActive(false);
        }
        // Called on every refresh, including ones that only change sound effects or quality.
        GameData.PlayGameSound(enSound.BackgroundMusic);

        if (GameData.gameSet.soundOn) {
            soundSlider.sliderValue = GameData.gameSet.soundVolume;
            soundCloseListener.gameObject.SetActive(false);
            soundOpenListener.gameObject.SetActive(true);
        }
        else {
            soundSlider.sliderValue = 0;
            soundCloseListener.gameObject.SetActive(true);
            soundOpenListener.gameObject.SetActive(false);
        }
        // The second sprite of each quality pair shows only while that quality is selected; the
        // first always stays visible.
        lowSprite2Listener.gameObject.SetActive(GameData.gameSet.quality == 2);
        heighSprite2Listener.gameObject.SetActive(GameData.gameSet.quality == 3);

        QualitySettings.SetQualityLevel(GameData.gameSet.quality);

        // Every handler ends here, so each change is saved at once.
        GameData.SaveGameSet();
    }
}
