/*
 * A settings window that mirrors Settings.Data onto toggles and writes each toggle change back.
 * RefreshAlways sets the toggles from the stored values and shows vibration only on mobile and
 * fullscreen only on desktop. RefreshLanguage relabels everything and switches to the bold font
 * only when the script ID differs from loadedScript. Each toggle handler writes its field and
 * saves; quality and battery also call Settings.Set, and fullscreen changes the screen resolution.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UISettings : UIWindow
    {
        public Text HintName;
        public Toggle HintToggle;
        public Text QualityName;
        public Toggle QualityToggle;
        public Text BatteryName;
        public Toggle BatteryToggle;
        public Text SoundName;
        public Toggle SoundToggle;
        public Text VibrationName;
        public Toggle VibrationToggle;
        public Text FullscreenName;
        public Toggle FullscreenToggle;
        public Text LanguageName;
        public Text BackName;

        internal override void RefreshAlways()
        {
            HintToggle.isOn = Settings.Data.Help;
            QualityToggle.isOn = Settings.Data.Quality;
            BatteryToggle.isOn = Settings.Data.Battery;
            SoundToggle.isOn = Settings.Data.Sound;
            // Only the toggle shown for the current mode gets its value refreshed; in any other
            // mode both toggles keep their current state.
            switch (UI.Mode)
            {
                case _Mode.Mobile:
                    VibrationToggle.gameObject.SetActive(true);
                    VibrationToggle.isOn = Settings.Data.Vibration;
                    FullscreenToggle.gameObject.SetActive(false);
                    break;
                case _Mode.Desktop:
                    VibrationToggle.gameObject.SetActive(false);
                    FullscreenToggle.gameObject.SetActive(true);
                    FullscreenToggle.isOn = Settings.Data.Fullscreen;
                    break;
            }
        }

        internal override void RefreshLanguage()
        {
            HintName.text = Language.System.Hints;
            QualityName.text = Language.System.HighQuality;
            BatteryName.text = Language.System.LowPowerMode;
            SoundName.text = Language.System.Sound;
            VibrationName.text = Language.System.Vibration;
            FullscreenName.text = Language.System.Fullscreen;
            LanguageName.text = Language.System.Language.ToUpper();
            BackName.text = Language.System.Back.ToUpper();
            // Fonts are swapped only when the script changes, and the new ID is stored so repeated
            // language refreshes skip this block.
            if (loadedScript != Language.Current.Script.ID)
            {
                HintName.font = Language.Bold;
                QualityName.font = Language.Bold;
                BatteryName.font = Language.Bold;
                SoundName.font = Language.Bold;
                VibrationName.font = Language.Bold;
                FullscreenName.font = Language.Bold;
                BackName.font = Language.Bold;
                LanguageName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Hint(Toggle t)
        {
            Settings.Data.Help = t.isOn;
            Settings.Save();
        }

        public void HighQuality(Toggle t)
        {
            Settings.Data.Quality = t.isOn;
            // Unlike hints, sound and vibration, quality and battery also call Settings.Set before
            // saving.
            Settings.Set();
            Settings.Save();
        }

        public void Battery(Toggle t)
        {
            Settings.Data.Battery = t.isOn;
            Settings.Set();
            Settings.Save();
        }

        public void Sound(Toggle t)
        {
            Settings.Data.Sound = t.isOn;
            Settings.Save();
        }

        public void Vibration(Toggle t)
        {
            Settings.Data.Vibration = t.isOn;
            Settings.Save();
        }

        public void Fullscreen(Toggle t)
        {
            // Does nothing when the stored value already matches the toggle, so an unchanged
            // toggle causes no resolution change and no save.
            if (Settings.Data.Fullscreen != t.isOn)
            {
                Settings.Data.Fullscreen = t.isOn;
                // Turning fullscreen on uses the monitor's current resolution; turning it off uses
                // Settings.DefaultResolution instead.
                if (Settings.Data.Fullscreen == true) Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                else Settings.DefaultResolution();
                Settings.Save();
            }
        }

        public void ButtonLanguage()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Languages);
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
