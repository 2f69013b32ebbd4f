/*
 * Immutable value describing one display's vertical and horizontal resolution plus a scale factor
 * shown as a percent, with equality over all three fields so instances compare and hash by value.
 */
using System;

namespace Engine.OS.Win32.WindowsSession {
    public readonly struct DisplayInfo : IEquatable<DisplayInfo> {

        /// <summary>
        /// All fields are zero, so any display built with three zero arguments equals Empty.
        /// </summary>
        public static DisplayInfo Empty { get; } = new DisplayInfo(0,0, 0); 

        public readonly ushort VerticalResolution;
        public readonly ushort HorizontalResolution;
        public readonly ushort ScaleFactor;

        /// <summary>
        /// Arguments run vertical first, the reverse of the width-first order ToString prints.
        /// </summary>
        public DisplayInfo(ushort verticalResolution, ushort horizontalResolution, ushort scaleFactor) {
            VerticalResolution = verticalResolution;
            HorizontalResolution = horizontalResolution;
            ScaleFactor = scaleFactor;
        }

        public override string ToString() {
            // Arguments (1080, 1920, 150) print as "1920 x 1080 @ 150%".
            return $"{HorizontalResolution} x {VerticalResolution} @ {ScaleFactor}%";
        }

        public bool Equals(DisplayInfo other) {
            return VerticalResolution == other.VerticalResolution 
                && HorizontalResolution == other.HorizontalResolution 
                && ScaleFactor == other.ScaleFactor;
        }

        public override bool Equals(object obj) {
            if (obj is DisplayInfo info) {
                return Equals(info);
            }
            return false;
        }

        public override int GetHashCode() {
            // Multiplying by 397 before each xor makes field order matter; unchecked lets the
            // product wrap instead of throwing on overflow.
            unchecked {
                var hashCode = VerticalResolution.GetHashCode();
                hashCode = ( hashCode * 397 ) ^ HorizontalResolution.GetHashCode();
                hashCode = ( hashCode * 397 ) ^ ScaleFactor.GetHashCode();
                return hashCode;
            }
        }
    }
}
