// Stand-in for the Unity engine: textures, sprites, canvases and particle systems (data only,
// nothing is drawn).
namespace UnityEngine
{
    /// <summary>A texture; only its size is kept.</summary>
    public class Texture2D : Object
    {
        /// <summary>
        /// Only the size is kept: no pixel data, format or mipmaps exist here, so Unity members
        /// such as GetPixels, SetPixels and Apply are absent.
        /// </summary>
        internal int m_Width;
        internal int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }

    public static class ImageConversion
    {
        /// <summary>
        /// Takes the image size from a PNG (IHDR) or JPEG (SOFn marker) header and gives it to the
        /// texture. Returns false, leaving the texture as it was, for any other bytes.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            // Only the header is read. Unity decodes the whole image into the texture, but here
            // bytes that are truncated or corrupt after the header still return true.
            if (TryReadPng(data, out int width, out int height) || TryReadJpeg(data, out width, out height))
            {
                tex.m_Width = width;
                tex.m_Height = height;
                return true;
            }
            return false;
        }

        private static bool TryReadPng(byte[] data, out int width, out int height)
        {
            width = height = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return width > 0 && height > 0;
        }

        private static bool TryReadJpeg(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            int pos = 2;
            while (pos + 3 < data.Length)
            {
                if (data[pos] != 0xFF)
                {
                    return false;
                }
                byte marker = data[pos + 1];
                if (marker == 0xFF)
                {
                    pos++;
                    continue;
                }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    pos += 2;
                    continue;
                }
                if (marker == 0xD9 || marker == 0xDA)
                {
                    return false;
                }
                int length = (data[pos + 2] << 8) | data[pos + 3];
                bool isFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isFrame)
                {
                    if (pos + 8 >= data.Length)
                    {
                        return false;
                    }
                    height = (data[pos + 5] << 8) | data[pos + 6];
                    width = (data[pos + 7] << 8) | data[pos + 8];
                    return width > 0 && height > 0;
                }
                if (length < 2)
                {
                    return false;
                }
                pos += 2 + length;
            }
            return false;
        }
    }

    /// <summary>A region of a texture with a pivot.</summary>
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        private Sprite()
        {
        }

        /// <summary>pivot is given relative to the rect (0..1), as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot };
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        /// <summary>The pivot in pixels from the rect's corner, as Unity reports it.</summary>
        public Vector2 pivot
        {
            get { return new Vector2(m_Pivot.x * m_Rect.width, m_Pivot.y * m_Rect.height); }
        }
    }

    public sealed class Canvas : Behaviour
    {
        internal int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    /// <summary>
    /// Empty in this stub: none of Unity's ParticleSystem members, such as Play, Stop, Emit or its
    /// modules, exist here.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
    }

    public sealed class ParticleSystemRenderer : Component
    {
        internal int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
