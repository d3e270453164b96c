/*
 * Identifies two settings, the project file folder and the language, by enum value.
 */
namespace FormatFactory.Utility;

public enum SettingEnum
{
    ProjectFileFolder,
    Language,
}
