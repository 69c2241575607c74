using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ThinStateWizard
{
    /// <summary>
    /// Reads a device info string from the HAL to tell the two supported units apart.
    /// </summary>
    class CESysInfo
    {
        public const int MAX_BIOS_STR = 64;

        public enum Units { Andes = 0, Bikini };

        [DllImport("Coredll.dll")]
		private static extern bool KernelIoControl(int ControlCode,
		   [MarshalAs(UnmanagedType.LPArray)] int[] InBuf,
		   int InBufSize, byte[] OutBuf, int OutBufSize,
		   out int BytesReturned);

        /// <summary>
        /// Used to find the unit type: (Andes or Bikini)
        /// </summary>
        public static Units GetUnitType()
        {
            int returnedBytes, charsReturned;
            byte[] outBuf;
            char[] outText;
            bool ioReturn;
            Decoder asciiDecoder;
            string strBuffer;

            // Four ints make 16 bytes, the input size passed to KernelIoControl.
            int[] InData = {
                        0x00000102,
                        0,
                        5,
                        0
                        };

            // The output is capped at 64 bytes. Bytes the call leaves unwritten stay zero and
            // decode to NUL characters, which StartsWith ignores.
            outBuf = new byte[MAX_BIOS_STR];

            // use by Decoder to populate managed string array 
            outText = new char[MAX_BIOS_STR];

            //Call KernelIoControl; decode the OutBuf structure from byte to char
            ioReturn = KernelIoControl(IOCTL_HAL_GET_DEVICE_INFO, InData, 16, outBuf, MAX_BIOS_STR, out returnedBytes);
            asciiDecoder = Encoding.ASCII.GetDecoder();
            // This call overwrites returnedBytes and ioReturn with decoder results.
            asciiDecoder.Convert(outBuf, 0, MAX_BIOS_STR, outText, 0, MAX_BIOS_STR, true, out returnedBytes, out charsReturned, out ioReturn);

            // load decoded characters into string
            strBuffer = new string(outText);

            // Bikinis start with 786R3. Any other string, including an all-NUL buffer from a call
            // that wrote nothing, is treated as Andes.
            if (strBuffer.StartsWith("786R3"))
            {
                return Units.Bikini;
            }
            else
                return Units.Andes;
        }
        #region Constant Values
        /// <summary>
        /// Static fields initialize in textual order, so these must stay above
        /// IOCTL_HAL_GET_DEVICE_INFO, or it is computed from zeros.
        /// </summary>
        private static int FILE_DEVICE_HAL = 0x101;
        private static int FILE_ANY_ACCESS = 0;
        private static int METHOD_BUFFERED = 0;
        /// <summary>
        /// (0x101 &lt;&lt; 16) | (0 &lt;&lt; 14) | (1 &lt;&lt; 2) | 0 = 0x01010004.
        /// </summary>
        private static int IOCTL_HAL_GET_DEVICE_INFO = ((FILE_DEVICE_HAL) << 16) |
            ((FILE_ANY_ACCESS) << 14) | ((1) << 2) | (METHOD_BUFFERED);
        #endregion

    }
}
