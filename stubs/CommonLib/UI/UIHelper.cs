// Replacement for the maker's Obremex.CommonLib.UI.WinForm.UIHelper: combo-box binding and file
// import dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Obremex.CommonLib.Model;

namespace Obremex.CommonLib.UI.WinForm
{
    public static class UIHelper
    {
        public delegate void IndexChangeFunction(object sender, EventArgs e);

        /// <summary>
        /// Binds list (Name shown, Value selected) and selects selectedValue. The handler is
        /// detached while binding, so binding does not raise it, and is attached once afterwards.
        /// </summary>
        public static void BindDictionaryComboBox(ComboBox comboBox, List<Dictionary> list, IndexChangeFunction handler, string selectedValue)
        {
            var h = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), handler.Target, handler.Method);
            comboBox.SelectedIndexChanged -= h;
            comboBox.DataSource = list;
            comboBox.DisplayMember = "Name";
            comboBox.ValueMember = "Value";
            comboBox.SelectedValue = selectedValue ?? "";
            comboBox.SelectedIndexChanged += h;
        }

        /// <summary>
        /// Binds the names of the files in folder that match pattern ("" for all) as in
        /// BindDictionaryComboBox; a missing folder gives an empty list.
        /// </summary>
        public static void BindFolder4ComboBox(ComboBox comboBox, string folder, string pattern, IndexChangeFunction handler, string selectedValue)
        {
            var list = new List<Dictionary>();
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, pattern == "" ? "*" : pattern))
                {
                    string name = System.IO.Path.GetFileName(file);
                    list.Add(new Dictionary { Name = name, Value = name });
                }
            BindDictionaryComboBox(comboBox, list, handler, selectedValue);
        }

        /// <summary>
        /// Lets the user pick files (filter such as "*.mp3;*.wav") and copies them into folder,
        /// creating it, overwriting files of the same name. Returns the copies' paths; empty when
        /// the dialog is cancelled.
        /// </summary>
        public static List<string> OpenFileDialog4Foloder(string title, string filterName, string filter, bool multiselect, string folder)
        {
            var ret = new List<string>();
            using (var dlg = new OpenFileDialog { Title = title, Filter = filterName + "|" + filter, Multiselect = multiselect })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return ret;
                Directory.CreateDirectory(folder);
                foreach (string file in dlg.FileNames)
                {
                    string target = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(file));
                    System.IO.File.Copy(file, target, true);
                    ret.Add(target);
                }
            }
            return ret;
        }
    }
}
