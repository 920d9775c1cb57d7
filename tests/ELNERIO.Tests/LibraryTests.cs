/*
 * Tests the library's shared static services: the interface listener's pick and element events,
 * resource lookup by language, licence validation from a licence file, and the update check
 * against a package list. Tests that subscribe to static events unsubscribe in finally blocks, so
 * a failed assert leaves no handler recording into later tests' lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCResources;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Clss.Packages;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using TELRINEX.Licence;
using Xunit;

namespace ELNERIO.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ListenerRaisesOnePickPerMessageAndANewElementForAnExport()
        {
            Cad.NewDrawing();
            List<string> picks = new List<string>();
            List<LSEElement> elements = new List<LSEElement>();
            Action<string, LSEElement> onPick = (p, e) => picks.Add(p);
            Action<LSEElement> onElement = e => elements.Add(e);
            InterfaceListener.OnPointPicked += onPick;
            InterfaceListener.OnNewElement += onElement;
            try
            {
                // One pick comes before both elements and one after them, so the final assert
                // checks one pick per message, in order.
                Cad.Pick("1.5 2 3");
                // The second argument is the document version, which the assert below expects
                // LSE_VERSION to take as 3.3.
                Cad.Send("<Element type=\"section\" uuid=\"x33\" time=\"1\"><Geometry><PX>1 0 0</PX></Geometry></Element>", "3.3");
                Assert.True(Cad.Until(() => elements.Count == 1));
                Assert.Equal(3.3m, InterfaceListener.LSE_VERSION);
                // This message carries no version, and the later assert expects LSE_VERSION to
                // read 3.4 rather than keep 3.3.
                Cad.Send("<Element type=\"cloudexport\" uuid=\"x34\" time=\"1\"><Export unit=\"meter\"/></Element>");
                Assert.True(Cad.Until(() => elements.Count == 2));
                Cad.Pick("4 5 6");
            }
            finally
            {
                InterfaceListener.OnPointPicked -= onPick;
                InterfaceListener.OnNewElement -= onElement;
            }
            Assert.Equal(new[] { "1.5 2 3", "4 5 6" }, picks);
            Assert.Equal("1 0 0", elements[0].Geometry.PX.Value);
            Assert.Equal(3.4m, InterfaceListener.LSE_VERSION);
            Assert.Equal("meter", elements[1].Export.unit);
            Assert.Equal(2, elements.Count);
        }

        [Fact]
        public void ResxGivesTheChosenLanguageEnglishForAnyOtherAndAnUnknownKeyBack()
        {
            Cad.NewDrawing();
            // An explicit language picks the suffix: "Deutsch" gives _DE, "中文" gives _CN, and any
            // other name, such as "Français", falls back to _EN.
            Assert.Equal("PC_Tools_DE", Resx.GetString("PC_Tools", "Deutsch"));
            Assert.Equal("PC_Tools_CN", Resx.GetString("PC_Tools", "中文"));
            Assert.Equal("PC_Tools_EN", Resx.GetString("PC_Tools", "Français"));
            // The one-argument lookup follows the saved settings, so after saving Deutsch it
            // returns the German text.
            TELRINEXSettings.WriteSettings(new SettingInfo { Language = "Deutsch" });
            Assert.Equal("Verbinden", Resx.GetString("btnConnect_oblera"));
            // A key with no entry comes back unchanged.
            Assert.Equal("PC_Unknown", Resx.GetString("PC_Unknown"));
            Cad.NewDrawing();
        }

        [Fact]
        public void LicenceIsRefusedWithoutAFileForAnotherProductAndWhenNobodyVerifies()
        {
            // The licence file's Product is checked against this name, so a file for "B" is
            // refused.
            LicenseInfo.plugin = "A";
            string file = Cad.DataFile("license.xml");
            File.Delete(file);
            List<bool> changes = new List<bool>();
            EventHandler<bool> onChange = (s, valid) => changes.Add(valid);
            LicenseValidator.OnLicenseValidityChanged += onChange;
            try
            {
                Assert.False(LicenseValidator.Active());
                Assert.Equal(ErrorCode.LicenseNotFound, LicenseValidator.ErrorCode);

                File.WriteAllText(file, Serializer.Serialize(new LicenseInfo { Key = "K-1", Product = "B" }));
                // The log length is taken before the check, so the assert after it proves
                // Valid(false) writes nothing to the log here.
                long logLength = new FileInfo(Log.GetLogFilename()).Length;
                Assert.False(LicenseValidator.Valid(false));
                Assert.Equal(ErrorCode.LicenseKeyCannotBeUsedForThisProduct, LicenseValidator.ErrorCode);
                Assert.Equal(logLength, new FileInfo(Log.GetLogFilename()).Length);

                // A licence for the right product still fails with LicenseVerificationFailed,
                // since nothing in the test confirms the key.
                File.WriteAllText(file, Serializer.Serialize(new LicenseInfo { Key = "K-1", Product = "A" }));
                Assert.False(LicenseValidator.Active());
                Assert.Equal(ErrorCode.LicenseVerificationFailed, LicenseValidator.ErrorCode);
                Assert.False(LicenseValidator.DeActive());
            }
            finally
            {
                LicenseValidator.OnLicenseValidityChanged -= onChange;
                File.Delete(file);
            }
            Assert.False(LicenseValidator.IsValid);
            // Four checks run, yet the event is expected exactly three times, each reporting
            // invalid.
            Assert.Equal(new[] { false, false, false }, changes);
        }

        [Fact]
        public void UpdateCheckRaisesOnlyForANewerVersionOfThisPlugin()
        {
            List<LSEPackages> raised = new List<LSEPackages>();
            Action<LSEPackages> onNewVersion = p => raised.Add(p);
            UpdateChecker.OnNewVersion += onNewVersion;
            string running = typeof(LibraryTests).Assembly.GetName().Version.ToString();
            try
            {
                // The list offers 99.0 first, which must be newer than the running version, then
                // exactly the running version, which must not raise OnNewVersion.
                foreach (string version in new[] { "99.0", running })
                {
                    string list = Cad.Write("packages.xml", "<Packages><Package name=\"4AutoCAD\" version=\"" + version + "\" url=\"http://example.invalid/\"/></Packages>");
                    Cad.UpdateUrl(new Uri(list).AbsoluteUri);
                    UpdateChecker.Check4Update("4AutoCAD");
                }
                // A missing list raises nothing; the last assert expects its file name in the log.
                Cad.UpdateUrl(new Uri(Path.Combine(Cad.Dir, "missing.xml")).AbsoluteUri);
                UpdateChecker.Check4Update("4AutoCAD");
            }
            finally
            {
                UpdateChecker.OnNewVersion -= onNewVersion;
                Cad.UpdateUrl("http://127.0.0.1:48080/packages.xml");
            }
            Assert.Equal("99.0", Assert.Single(raised).Find("4AutoCAD").version);
            Assert.Contains("missing.xml", File.ReadAllText(Log.GetLogFilename()));
        }
    }
}
