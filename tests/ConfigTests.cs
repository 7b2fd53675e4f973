/*
 * Checks that the first access to Config and Config.Profile parses files written to a fresh temp
 * folder at the GlobalVars paths, including line counts, read-only flags and spare array room.
 */
using System;
using System.IO;
using DayZ_Config_Tweak_Tool.Classes;
using Xunit;

namespace DayZ_Config_Tweak_Tool.Tests
{
    public class ConfigTests
    {
        // Config and Config.Profile load once per process, so loading is tested in one test.
        [Fact]
        public void LoadsCfgEntriesAndKeepsProfileLinesAsWritten()
        {
            String dir = Directory.CreateTempSubdirectory().FullName;
            // Paths must be set before Config is first touched, since its static constructor reads
            // them only once.
            GlobalVars.cfg_path = Path.Combine(dir, "DayZ.cfg");
            GlobalVars.prf_path = Path.Combine(dir, "Player.DayZProfile");
            File.WriteAllLines(GlobalVars.cfg_path, new[] { "language=\"English\";", "", "Windowed=0;", "vsync=1;" });
            File.WriteAllLines(GlobalVars.prf_path, new[]
            {
                "class DifficultyPresets",
                "{",
                "\tdefaultPreset=\"Regular\";",
                "};",
                "playerName=\"A=B; C\";",
                "viewDistance=1600;",
            });
            new FileInfo(GlobalVars.prf_path).IsReadOnly = true;

            // The blank line fails the entry check and takes no index, so Windowed lands at index
            // 1.
            Assert.Equal("Windowed", Config.property[1]);
            Assert.Equal("windowed", Config.propertyTL[1]);
            Assert.Equal("\"English\"", Config.value[0]);
            Assert.Equal(3, GlobalVars.cfgLines);
            Assert.False(GlobalVars.wascfgRO);
            Assert.True(Config.value.Length >= 3 + 11);

            // The leading tab fails the first-character whitespace check, so defaultPreset stays a
            // raw line with goodType false.
            Assert.Equal("\tdefaultPreset=\"Regular\";", Config.Profile.line[2]);
            Assert.Equal(6, GlobalVars.prfLines);
            Assert.Equal(new[] { false, false, false, false, true, true }, Config.Profile.goodType[..6]);
            Assert.DoesNotContain("defaultpreset", Config.Profile.propertyTL);
            Assert.Equal(4, Array.IndexOf(Config.Profile.propertyTL, "playername"));
            // The value runs from the first '=' to the last ';', so the inner '=' and ';' are
            // kept.
            Assert.Equal("\"A=B; C\"", Config.Profile.value[4]);
            Assert.Equal("1600", Config.Profile.value[5]);
            Assert.True(GlobalVars.wasprfRO);
            Assert.True(Config.Profile.goodType.Length >= 6 + 14);
        }
    }
}
