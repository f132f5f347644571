/*
 * Checks two library pieces without a window: the burner class's CLSID constant against its Guid
 * attribute, and IniConfig reading and rewriting an ini file in place.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Syromex.Burner;
using Xunit;
using ZALRELIN.Configuration;

namespace Suite.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void BurnerClsidMatchesItsGuid()
        {
            var guid = (GuidAttribute)Attribute.GetCustomAttribute(typeof(RemoteMediaBurner), typeof(GuidAttribute));
            // Assert.Equal compares the strings exactly, so the constant must match the
            // attribute's text in form and case.
            Assert.Equal(RemoteMediaBurner.CLSID_RemoteMediaBurner, guid.Value);
        }

        [Fact]
        public void IniConfigRoundTripsAndFallsBackToDefaults()
        {
            string path = Path.GetTempFileName();
            var conf = new IniConfig(path);
            conf.WriteInt("Product", "NPSRate", 9);
            conf.WriteValue("Product", "NPSFeedback", "good");
            Assert.Equal(9, conf.ReadInt("Product", "NPSRate", 0));
            Assert.Equal("good", conf.ReadValue("Product", "NPSFeedback", ""));
            // A missing key, or a key asked for in another section, returns the caller's default.
            Assert.Equal(7, conf.ReadInt("Product", "Missing", 7));
            Assert.Equal("none", conf.ReadValue("Other", "NPSRate", "none"));
        }

        [Fact]
        public void IniConfigIgnoresCaseAndKeepsTheRestOfTheFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "; settings", "[product]", "npspopupinterval = 7", "Keep=yes", "", "[Other]", "A=1" });
            var conf = new IniConfig(path);
            Assert.Equal(7, conf.ReadInt("Product", "NPSPopupInterval", 0));
            conf.WriteInt("PRODUCT", "NPSPopupInterval", 30);
            conf.WriteValue("Product", "NPSFeedback", "x");
            conf.WriteValue("New", "B", "2");
            // Section and key match whatever their case. The rewritten key takes the caller's
            // spelling but keeps its place. A new key goes after the section's last entry, before
            // the blank line. A new section is appended at the end, and comments stay.
            Assert.Equal(new[] { "; settings", "[product]", "NPSPopupInterval=30", "Keep=yes", "NPSFeedback=x", "", "[Other]", "A=1", "[New]", "B=2" },
                File.ReadAllLines(path));
        }
    }
}
