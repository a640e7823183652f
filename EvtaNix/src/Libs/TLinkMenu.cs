/*
 * A text link with a start offset.
 */
namespace EvtaNix.Libs
{
   public struct TLinkMenu
   {
      public string Link { get; set; }
      public int Start { get; set; }

      public int Len
      {
         get
         {
            // A null or empty Link gives 0, and "abc" gives 3.
            return (!string.IsNullOrEmpty(Link)) ? Link.Length : 0;
         }
      }
   }
}
