/*
 * Holds a Bitmap together with its byte-array form so that it can pass through binary
 * serialization. Only the bytes are serialized, and the Bitmap is rebuilt from them on the first
 * read after deserialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// <see cref="System.Drawing.Bitmap"/> cannot be serialized directly.
    /// This class can serialize a bitmap by converting it to a byte[] and back.
    /// </summary>
    [Serializable]
    public class BitmapSerializationWrapper
    {
        private static readonly TypeConverter s_bitmapTypeConverter = TypeDescriptor.GetConverter(typeof(Bitmap));
        [NonSerialized]
        private Bitmap m_bitmap;
        private byte[] m_bitmapAsByteArray;
        public Bitmap Bitmap
        {
            get
            {
                if (m_bitmap == null)
                {
                    if (m_bitmapAsByteArray != null)
                    {
                        // The MemoryStream stays open because a GDI+ Bitmap needs its source
                        // stream for as long as the bitmap lives.
                        m_bitmap = new Bitmap(new MemoryStream(m_bitmapAsByteArray));
                    }
                    else
                    {
                        m_bitmap = null;
                    }
                }
                return m_bitmap;
            }
            set
            {
                m_bitmap = value;
                // Encoding happens on every set, so the stored bytes always match the last bitmap
                // assigned.
                m_bitmapAsByteArray = (byte[])s_bitmapTypeConverter.ConvertTo(m_bitmap, typeof(byte[]));
            }
        }
    }
}
