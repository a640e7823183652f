/*
 * Pairs a URL with a private copy of PDF bytes.
 */
using System.IO;

namespace EvtaNix.Libs
{
   public class PdfItem
   {
      public string Url { get; set; }
      public MemoryStream PdfStream { get; set; }

      public PdfItem(string url, MemoryStream pdfStream)
      {
         Url = url;
         // ToArray copies the whole buffer regardless of Position, so the copy starts at 0 and
         // later writes to the caller's stream don't reach it.
         PdfStream = new MemoryStream(pdfStream.ToArray());
      }
   }
}
