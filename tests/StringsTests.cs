/*
 * Checks XmlLector lookups with the system language set to Spanish: a translated key, the fallback
 * for a missing key, and the flag that turns "\n" escapes into line breaks.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

public class StringsTests
{
    [Fact]
    public void XmlLector_reads_the_system_language_table_of_the_shipped_strings()
    {
        Game.Reset();
        Host.SystemLanguage = SystemLanguage.Spanish;
        var strings = new GameObject("Strings");
        // Kept inactive so the component's start-up runs on activation, after dictionary is set.
        strings.SetActive(false);
        strings.AddComponent<XmlLector>().dictionary = Scene.Strings();
        strings.SetActive(true);

        Assert.Equal("Jugar", XmlLector.GetString("play", "Play", false));
        Assert.Equal("Fallback", XmlLector.GetString("not_a_key", "Fallback", false));
        Assert.Equal("Sin conexión a internet\npara ver las puntuaciones", XmlLector.GetString("no_internet", "", true));
        Assert.Equal("Sin conexión a internet\\npara ver las puntuaciones", XmlLector.GetString("no_internet", "", false));
    }
}
