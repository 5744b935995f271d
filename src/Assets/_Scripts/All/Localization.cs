/*
 * Keeps the current language in a static field backed by PlayerPrefs under Key. The getter returns
 * the cached value if set, otherwise parses the saved string and falls back to the system
 * language. The setter saves each new value and raises OnLocalizationChange.
 */
using System;
using UnityEngine;

namespace Assets._Scripts.All
{
    public static class Localization
    {
        public static Local Local
        {
            get
            {
                // Local.none means nothing is loaded yet, so after the first successful read every
                // call returns here.
                if (_local != Local.none) return _local;
                try
                {
                    _local = (Local)Enum.Parse(typeof(Local), PlayerPrefs.GetString(Key, Local.none.ToString()));
                }
                catch
                {
                    return Local = GetLanguage();
                }
                // A missing key parses as none and leads to the system language; assigning it
                // through the setter saves it for the next launch.
                var lang = _local != Local.none ? _local : GetLanguage();
                Local = lang;
                return lang;
            }
            set
            {
                // Setting none or the current value does nothing: no save and no event.
                if (value == Local.none || _local == value) return;
                _local = value;
                PlayerPrefs.SetString(Key, _local.ToString());
                if (OnLocalizationChange != null) OnLocalizationChange(_local);
            }
        }

        private const string Key = "PlayerLocalization";

        static Local GetLanguage()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.French:     return Local.FRA;
                case SystemLanguage.Portuguese: return Local.PORT;
                case SystemLanguage.Russian:    return Local.RUS;
                case SystemLanguage.Ukrainian:  return Local.RUS;
                case SystemLanguage.Belarusian: return Local.RUS;
                case SystemLanguage.Spanish:    return Local.ISP;
                default:                        return Local.ENG;
            }
        }

        private static Local _local = Local.none;

        public static event Action<Local> OnLocalizationChange;
    }
}
