namespace IP_Utility.Parameter
{
    /// <summary>
    /// Each value is the language's name written in that language, as it is shown. These are const,
    /// so the strings are compiled into calling code, which must be rebuilt after any change.
    /// </summary>
    class Language
    {
        /// <summary>
        /// 捷克语
        /// </summary>
        public const string CsCz = "Čeština";

        /// <summary>
        /// 荷兰
        /// </summary>
        public const string NlNl = "Nederlands";

        /// <summary>
        /// 英语
        /// </summary>
        public const string EnUs = "English";

        /// <summary>
        /// 法语
        /// </summary>
        public const string FrFr = "Français";

        /// <summary>
        /// 匈牙利语
        /// </summary>
        public const string HuHu = "Magyar";

        /// <summary>
        /// 意大利语
        /// </summary>
        public const string ItIt = "Italiano";

        /// <summary>
        /// 日本语
        /// </summary>
        public const string JaJp = "日本語";

        /// <summary>
        /// 波兰语
        /// </summary>
        public const string PlPl = "Polski";

        /// <summary>
        /// 罗马尼亚语
        /// </summary>
        public const string RoRo = "Romana";
        /// <summary>
        /// 俄语
        /// </summary>
        public const string RuRu = "Русский";

        /// <summary>
        /// 西班牙
        /// </summary>
        public const string EsEs = "Español";

        /// <summary>
        /// 简体中文
        /// </summary>
        public const string ZhCn = "简体中文";

        /// <summary>
        /// 繁体中文
        /// </summary>
        public const string ZhTw = "繁體中文";
    }
}
