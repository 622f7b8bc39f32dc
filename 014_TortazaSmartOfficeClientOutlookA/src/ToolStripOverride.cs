/*
 * Renders tool strips in the professional style, except that no border is drawn around them.
 */
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
   public class ToolStripOverride : ToolStripProfessionalRenderer
    {
       public ToolStripOverride()
           : base()
       { }
       /// <summary>
       /// Leaving this empty skips the base renderer's border drawing while all other drawing stays
       /// unchanged.
       /// </summary>
       protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
       {
           // do nothing
       }
    }
}
