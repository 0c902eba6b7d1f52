namespace Alpha.ProcesoExcelSufijos.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Catalogo
        {
            get { return ((string)(this["Catalogo"])); }
            set { this["Catalogo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColumnaNroArticulo
        {
            get { return ((string)(this["ColumnaNroArticulo"])); }
            set { this["ColumnaNroArticulo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColumnaNCM
        {
            get { return ((string)(this["ColumnaNCM"])); }
            set { this["ColumnaNCM"] = value; }
        }
    }
}
