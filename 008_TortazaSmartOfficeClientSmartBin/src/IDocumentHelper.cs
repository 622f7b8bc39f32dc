/*
 * Declares print, print preview, batch print and save-as operations on documents given by path,
 * with int codes selecting document or merge type.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    public interface IDocumentHelper
    {
        void Print(string printername, string docpath, int doctype);
        bool PrintPreview(string docpath, bool openreadonly, int lettertype);
        void BatchPrint(string printername, string docpath, int doctype);
        void SaveAs(string srcfile, string destfile);
        void SaveAs(string srcfile, string destfile, int mailmergedoctype);
    }
    
}
