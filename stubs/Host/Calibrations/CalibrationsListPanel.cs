// Stand-in for the host program's calibration list pane (CalroVex.ThermalGeneral.CalibrationsListPanel):
// lists the calibration documents an instrument's document manager offers (title, with the
// description as tool tip) and opens the one activated.
using System;
using System.Windows.Forms;
using CalroVex.ThermalGeneral.Calibrations;

namespace CalroVex.ThermalGeneral
{
    /// <summary>The pane that lists the calibration documents of the instrument.</summary>
    public class CalibrationsListPanel : Panel
    {
        private readonly CalibrationDocumentsManagerBase manager;

        public CalibrationsListPanel(CalibrationDocumentsManagerBase manager)
        {
            this.manager = manager;
            List = new ListView { Dock = DockStyle.Fill, View = View.List, ShowItemToolTips = true, MultiSelect = false, SmallImageList = new ImageList() };
            foreach (CalibrationDocumentSettings entry in manager.DocumentSettings)
            {
                if (entry.Image != null)
                {
                    List.SmallImageList.Images.Add(entry.Image);
                }
                ListViewItem item = new ListViewItem(entry.Title)
                {
                    ToolTipText = entry.Description,
                    Tag = entry,
                    ImageIndex = entry.Image != null ? List.SmallImageList.Images.Count - 1 : -1,
                };
                List.Items.Add(item);
            }
            List.ItemActivate += (s, e) =>
            {
                if (List.SelectedItems.Count > 0)
                {
                    Open((CalibrationDocumentSettings)List.SelectedItems[0].Tag);
                }
            };
            Controls.Add(List);
        }

        /// <summary>The list of documents.</summary>
        public ListView List { get; }

        /// <summary>Opens the document of an entry of the list.</summary>
        public ThermalCalibrationBaseDoc Open(CalibrationDocumentSettings entry)
        {
            return manager.OpenDocument((ThermalCalibrationDocumentType)entry.Type);
        }
    }
}
