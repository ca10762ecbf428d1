/*
 * Extends the generated Settings class so that, after loading, any setting stored as blank text is
 * read back as its declared default.
 */
namespace Fenroza.com.Zebra7.Properties {

    // Mono の Upgrade() は前の版の設定がないとき、すべての設定を空の値で保存する。
    // 空で保存された値は、既定値に戻して読む。
    internal sealed partial class Settings {

        protected override void OnSettingsLoaded(object sender, global::System.Configuration.SettingsLoadedEventArgs e) {
            base.OnSettingsLoaded(sender, e);
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                string defaultValue = value.Property.DefaultValue as string;
                // Only string values that are blank after trimming and have a non-empty default
                // are replaced, and the default text is converted to the property's type with the
                // invariant culture.
                if (value.SerializedValue is string serialized && serialized.Trim() == "" && !string.IsNullOrEmpty(defaultValue)) {
                    value.PropertyValue = global::System.ComponentModel.TypeDescriptor.GetConverter(value.Property.PropertyType).ConvertFromInvariantString(defaultValue);
                }
            }
        }
    }
}
