/*
 * Event arguments that carry a single success flag to handlers.
 */
using System;

namespace EvtaNix.Libs
{
   public class ImageEventArgs : EventArgs
   {
      public bool Success { get; set; }
   }
}
