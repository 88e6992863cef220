/*
 * Lists the three interface languages that settings can select and store.
 */
namespace TrezorHesel;

public enum Language
{
    Czech = 0,
    English = 1,
    German = 2,
}
