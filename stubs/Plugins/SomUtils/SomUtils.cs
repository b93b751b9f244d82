// Stand-in for the "Som.Utils" utility library: SettingsPanel.cs imports its namespace and calls nothing from it.
namespace Som.Utils
{
}
