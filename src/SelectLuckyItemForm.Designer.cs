namespace Obremex.LuckyDraw
{
    partial class SelectLuckyItemForm
    {
        
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.ComboBox cbxLuckyItem;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
    }
}
