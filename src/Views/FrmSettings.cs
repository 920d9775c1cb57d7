/*
 * Settings dialog that loads the stored settings into its controls when it opens and writes them
 * back whenever it closes. Any way of closing saves, so there is no cancel path. On load it fills
 * localized captions and sets defaults, then overrides them with the values read from
 * TELRINEXSettings. The change handlers are attached only after that, so filling the controls does
 * not trigger a language switch. Choosing a language rewrites the PC_Tools token in Load.lsp
 * beside the assembly and warns that a reload is needed. On close the chosen language is also
 * moved to the end of the language list kept in the usage statistics.
 */
using ELNERIO.Clss;
using TELRINEX.Common.Clss;
using PCResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using PCViews;
using TELRINEX.Common.Statistic;

namespace ELNERIO.Views
{
    public partial class FrmSettings : Form
    {
        /// <summary>
        /// Static so other code can read the import choice without holding a form instance. It
        /// changes only when the user picks in the combo, not when saved settings are loaded.
        /// </summary>
        public static bool ImpAsDwg = true;
        public FrmSettings()
        {
            InitializeComponent();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            this.Text = Resx.GetString("SETTINGS.TEXT", "");
            lbLanguage.Text = Resx.GetString("SETTINGS.LANGUAGE", "");
            gbSystem.Text = Resx.GetString("SETTINGS.SYSTEM", "");
            chbPlaySound.Text = Resx.GetString("SETTINGS.PLAY_SOUND", "");
            BuildUCS.Text = Resx.GetString("SETTINGS.BUILD_UCS", "");

            gbConnect4CAD.Text = Resx.GetString("gbConnect4CAD", "");
            btnBrowse.Text = Resx.GetString("btnBrowse", "");
            btnFinish.Text = Resx.GetString("FINISH", "");
            label1.Text = Resx.GetString("Options_Import", "");
            Import.Text = Resx.GetString("Options_Import_Explained", "");

            // The defaults are the first items, English and DWG. They stay in place if reading the
            // settings throws or the stored language is not one of the three items.
            cbLanguage.SelectedIndex = 0;
            ImportAs.SelectedIndex = 0;

            try
            {
                SettingInfo info = TELRINEXSettings.ReadSettings();
                // Contains compares the stored string against the item strings, so an unknown
                // language leaves the English default selected.
                if (cbLanguage.Items.Contains(info.Language))
                {
                    cbLanguage.Text = info.Language;
                }

                txtObleRaPath.Text = info.InterfacePath;

                rbObleRa.Checked = info.ObleRaProtocol;
                chbPlaySound.Checked = info.PlaySound;

                BuildUCS.Checked = info.BuildUCSOption;
                ImportAs.Text = info.ImportAsDwg ? "DWG" : "Images";
            }
            catch {}
            // Attached only now, so the values set above do not fire a language change and rewrite
            // Load.lsp during load.
            cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;
            ImportAs.SelectedIndexChanged += ImportAs_SelectedIndexChanged;
        }

        private void ImportAs_SelectedIndexChanged(object sender, EventArgs e)
        {
            string itemAc = ImportAs.SelectedItem.ToString() ;
            // Only the exact item text "DWG" counts as true; "Images" sets false.
            ImpAsDwg = itemAc == "DWG";
            ImportAs.SelectedText = itemAc;
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangePCToolsLanguage();
            DlgPopup.ShowPopup(DlgPopup.ICON_WARNING, Resx.GetString("SETTINGS.REVIT_RELOAD", ""), General.CLOSE_TIMER_TICK, 0);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {            
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {            
            dlgChooseObleRaPath.Title = "Choose path to oblera4cad.lse file";
            if (dlgChooseObleRaPath.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtObleRaPath.Text = dlgChooseObleRaPath.FileName;                
            }
        }

        /// <summary>
        /// Runs on every close path, including the title-bar close button, so the settings are
        /// always written.
        /// </summary>
        private void FrmSettings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            WriteIneFileData();
        }

        private void WriteIneFileData()
        {
            SettingInfo settingInfo = new SettingInfo
            {
                Language = cbLanguage.Text,
                InterfacePath = txtObleRaPath.Text,
                ObleRaProtocol = rbObleRa.Checked,
                PlaySound = chbPlaySound.Checked,
                BuildUCSOption = BuildUCS.Checked,
                ImportAsDwg = ImportAs.Text == "DWG",
        };

            TELRINEXSettings.WriteSettings(settingInfo);

            Statistics statistics = StatisticsHelper.Statistics();
            string curMode = settingInfo.Language;
            // Example: stored "English,Deutsch" with "English" chosen gives [Deutsch, English]
            // after Remove and Add. It is saved as "Deutsch,English", so each language appears
            // once and the latest choice comes last.
            var curModes = statistics.System.Languages.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries).ToList();
            curModes.Remove(curMode); curModes.Add(curMode);
            if (curModes.Count == 1) statistics.System.Languages = string.Join("", curModes.ToArray());
            else statistics.System.Languages = string.Join(",", curModes.ToArray());
            StatisticsHelper.Save(statistics);
        }

        private void ChangePCToolsLanguage()
        {
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Load.lsp");
            string fileContent = File.ReadAllText(filePath);

            // Matches case-insensitively any word that starts with PC_Tools followed by at least
            // one word character; a bare PC_Tools is not matched. Every match is replaced with the
            // tool name for the selected language.
            Regex regexObj = new Regex(@"\bPC_Tools\w+", RegexOptions.IgnoreCase);
            string toolParamName = getLispToolNameForLanguage();

            fileContent = regexObj.Replace(fileContent, toolParamName);
            File.WriteAllText(filePath, fileContent);

            //chinese layout has issue with loading PC_Tools from within Load.lsp during plugin load - Load Program again with separate command fixes this
            if (toolParamName == Resx.GetString("PC_Tools", "中文"))
            {
                // Sent as two separate command-line inputs in this order, each ended by a space so
                // it is submitted.
                BCADCommandUtil.SendCommand("LISPSYS ", "");
                BCADCommandUtil.SendCommand("1 ", "");
            }
        }

        private string getLispToolNameForLanguage()
        {
            // Any text other than Deutsch or 中文, including an empty one, falls back to the English
            // tool name.
            switch (cbLanguage.Text)
            {
                case "Deutsch":
                    return Resx.GetString("PC_Tools", "Deutsch");
                case "中文":
                    return Resx.GetString("PC_Tools", "中文");
                default:
                    return Resx.GetString("PC_Tools", "English");
            }
        }
    }
}
