/*
 * Enumerates the selectable languages, pairing each through a UserLanguage attribute with its
 * native-script display name and a culture code such as zh-CN or en-US.
 */
using FormatFactory.Utility;

namespace FormatFactory.Lang;

public enum UserLanguageEnum
{
    [UserLanguage("简体中文", "zh-CN")]
    Chinese,
    [UserLanguage("English", "en-US")]
    English,
    [UserLanguage("日本語", "ja-JP")]
    Japanese,
    [UserLanguage("한국어", "ko-KR")]
    Korean,
    [UserLanguage("Русский", "ru-RU")]
    Russian,
    [UserLanguage("Français", "fr-FR")]
    French,
    [UserLanguage("Deutsche", "de-DE")]
    German,
    [UserLanguage("ไทย", "th-TH")]
    Thai,
    [UserLanguage("Tiếng Việt", "vi-VN")]
    Vietnamese,
    [UserLanguage("Español", "es-ES")]
    Spanish,
    /// <summary>
    /// pt-PT selects the European Portuguese culture rather than pt-BR.
    /// </summary>
    [UserLanguage("Português", "pt-PT")]
    Portuguese
}
