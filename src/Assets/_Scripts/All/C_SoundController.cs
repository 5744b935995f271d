namespace Assets._Scripts.All
{
    public static class C_SoundController
    {
        public static void f_PlaySound(string name)
        {
            AudioController.Play(name);
        }

        /// <summary>
        /// Plays the voiced sound of the current language, such as "good_RUS".
        /// </summary>
        public static void f_PlaySoundLang(string name)
        {
            AudioController.Play(name + "_" + Localization.Local);
        }
    }
}
