/*
 * Lists the theme choices: follow the system, always light, or always dark.
 */
namespace TrezorHesel;

public enum ThemeMode
{
    System = 0,
    Light = 1,
    Dark = 2,
}
