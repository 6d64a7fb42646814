/*
 * An immutable pair of horizontal and vertical DPI, compared by value. Either == or Equals can
 * then test a stored resolution against the current one. It is marked Serializable so that it can
 * be written out together with the cached data.
 */
using System;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// The resolution of the display, saved with the icon cache: icons rendered at another
    /// resolution are dropped.
    /// </summary>
    [Serializable]
    public sealed class DpiInfo : IEquatable<DpiInfo>
    {
        public DpiInfo(float dpiX, float dpiY)
        {
            DpiX = dpiX;
            DpiY = dpiY;
        }

        public float DpiX { get; }

        public float DpiY { get; }

        public bool Equals(DpiInfo other)
        {
            // The comparison is exact: 96 and 96.0001 count as different resolutions.
            return other != null && DpiX == other.DpiX && DpiY == other.DpiY;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DpiInfo);
        }

        public override int GetHashCode()
        {
            // Equal pairs always give equal hashes. The factor 397 makes swapped pairs, such as
            // (96, 120) and (120, 96), hash differently in most cases.
            return DpiX.GetHashCode() ^ (DpiY.GetHashCode() * 397);
        }

        public static bool operator ==(DpiInfo left, DpiInfo right)
        {
            // Two nulls are equal, and a null left side with an object on the right is not.
            // Otherwise Equals decides, and it returns false for a null right side.
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(DpiInfo left, DpiInfo right)
        {
            return !(left == right);
        }
    }
}
