/*
 * Keeps a process-wide, in-memory list of PDF byte copies keyed by URL, reached through a lazily
 * created shared instance. It also downloads PDFs through the shared web client and forwards that
 * client's progress events during the request. DownloadPdf returns the stream to the caller and
 * does not store it, so callers add it with AddPdfStream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Http.Models;

namespace EvtaNix.Libs
{
   public class PdfCache : System.IDisposable
   {
      List<PdfItem> pdfItems;
      /// <summary>
      /// Created on first access of SharedInstance and cleared by Dispose, so the next access
      /// builds a new, empty cache.
      /// </summary>
      static PdfCache _instance;

      public static PdfCache SharedInstance
      {
         get
         {
            if (_instance == null)
            {
               _instance = new PdfCache();
            }

            return _instance;
         }
      }

      public void Dispose()
      {
         // Disposes each cached copy, then drops the list and the shared slot.
         foreach (PdfItem item in pdfItems)
         {
            item.PdfStream?.Dispose();
         }

         pdfItems = null;
         _instance = null;
      }

      public PdfCache()
      {
         pdfItems = new List<PdfItem>();
      }

      public void AddPdfStream(string url, MemoryStream pdfStream)
      {
         // The first stream stored for a URL wins, and later adds for the same exact string are
         // ignored.
         if (GetPdfStream(url) != null)
         {
            return;
         }

         pdfItems.Add(new PdfItem(url, pdfStream));
      }

      public MemoryStream GetPdfStream(string url)
      {
         // Linear scan using case-sensitive string equality, returning null when no entry matches.
         foreach (PdfItem item in pdfItems)
         {
            if (item.Url == url)
            {
               return item.PdfStream;
            }
         }

         return null;
      }

      public async Task<Stream> DownloadPdf(string pdfUrl, WebClient.ProgressChangedHandler progressChanged, IWSTokenResponseCallback tokenCallback)
      {
         WSResponseEntity<WSStream> responseEntity = null;
         try
         {
            // The handler is attached only for this request. The removal below runs after both
            // success and failure because any exception is caught into the entity.
            WebClient.SharedInstance.ProgressChanged += progressChanged;
            responseEntity = await WebClient.SharedInstance.RequestAsync<WSStream>(pdfUrl, WebClient.HttpMethod.Get, tokenCallback, false);
         }
         catch(System.Exception ex)
         {
            responseEntity = new WSResponseEntity<WSStream>
            {
               e = ex
            };
         }

         WebClient.SharedInstance.ProgressChanged -= progressChanged;

         // Null means failure, whether from a caught exception or an unsuccessful response.
         if (responseEntity != null && responseEntity.Success)
         {
            return responseEntity.stream;
         }

         return null;
      }
   }
}
