/*
 * Holds helpers for the service calls and for screens. One turns a pickup code into a raw square
 * QR image, and the other derives the hashed device id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ZXing;

namespace EvtaNix.ShoppingCenter.Libs
{
    public static class Utils
    {
        /// <summary>
        /// Returns size×size pixels, row by row, with four bytes each in B, G, R, A order. Set
        /// modules are black, all others white, and every pixel is opaque. Returns null, after
        /// printing the message, if encoding throws.
        /// </summary>
        public static byte[] CreateQRCodeFromString(string codRitiro, int size)
        {
            try
            {
                // setto ZXing per fare il qr code
                var writer = new ZXing.QrCode.QRCodeWriter();
                var hints = new Dictionary<EncodeHintType, object>();
                // A zero margin lets the code fill the whole image with no white border.
                hints.Add(EncodeHintType.MARGIN, 0);

                var matrix = writer.encode(codRitiro, BarcodeFormat.QR_CODE, size, size, hints);

                // creo i pixel in formato BGRA
                byte[] pixels = new byte[size * size * 4];
                System.Drawing.Color color = System.Drawing.Color.FromArgb(0, 0, 0);
                int index = 0;

                for (int row = 0; row < matrix.Height; row++)
                {
                    for (int col = 0; col < matrix.Width; col++)
                    {
                        if (matrix[col, row])
                        {
                            color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                        }
                        else
                        {
                            color = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                        }

                        pixels[index] = color.B;
                        pixels[index + 1] = color.G;
                        pixels[index + 2] = color.R;
                        pixels[index + 3] = color.A;
                        // Each pixel advances the index by four, so for size 100 the buffer holds
                        // 40,000 bytes.
                        index += 4;
                    }
                }

                return pixels;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The device id sent to the service: SHA-256 of the device token followed by the salt, in hex.
        /// </summary>
        public static string GenToken(string deviceToken, string salt)
        {
            // Null inputs count as empty strings, and the 32-byte digest becomes 64 lowercase hex
            // characters.
            using (var sha = SHA256.Create())
                return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes((deviceToken ?? "") + (salt ?? "")))).ToLowerInvariant();
        }
    }
}
