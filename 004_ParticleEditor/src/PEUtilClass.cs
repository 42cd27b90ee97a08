using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// Helpers shared by the editor windows.
/// </summary>
public class PEUtilClass
{
    /// <summary>
    /// Loads a .tga file into a bitmap; returns null when the file is missing or not a 24 or 32
    /// bit image.
    /// </summary>
    public Bitmap Load_Texture(string filename)
    {
        Pfim.IImage image;
        try {
            image = Pfim.Pfim.FromFile(filename);
        } catch (Exception) {
            return null;
        }
        PixelFormat format;
        if (image.Format == Pfim.ImageFormat.Rgba32) format = PixelFormat.Format32bppArgb;
        else if (image.Format == Pfim.ImageFormat.Rgb24) format = PixelFormat.Format24bppRgb;
        else return null;

        Bitmap texture = new Bitmap(image.Width, image.Height, format);
        BitmapData data = texture.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, format);
        for (int y = 0; y < image.Height; y++)
            Marshal.Copy(image.Data, y * image.Stride, data.Scan0 + y * data.Stride, Math.Min(image.Stride, data.Stride));
        texture.UnlockBits(data);
        return texture;
    }
}

/// <summary>
/// A colour with float channels in 0..1.
/// </summary>
public class RGBAWrapperClass
{
    public float r, g, b, a;

    public RGBAWrapperClass() { }

    public RGBAWrapperClass(float red, float green, float blue, float alpha)
    {
        r = red; g = green; b = blue; a = alpha;
    }

    /// <summary>
    /// Sets this colour to the one fraction of the way from first to second.
    /// </summary>
    public void Lerp(RGBAWrapperClass first, RGBAWrapperClass second, float fraction)
    {
        r = first.r + (second.r - first.r) * fraction;
        g = first.g + (second.g - first.g) * fraction;
        b = first.b + (second.b - first.b) * fraction;
        a = first.a + (second.a - first.a) * fraction;
    }
}

/// <summary>
/// A texture range: X and Y its start, Z and W its width and height, as fractions of the texture.
/// </summary>
public class Vector4WrapperClass
{
    public float X, Y, Z, W;

    public Vector4WrapperClass(float x, float y, float z, float w)
    {
        X = x; Y = y; Z = z; W = w;
    }
}

public static unsafe class NativeImaging
{
    /// <summary>
    /// The saturation/brightness field of one hue for the clip rectangle of a panel: saturation
    /// grows to the right and brightness to the top. One opaque 32-bit pixel per point, row by row;
    /// free it with delete.
    /// </summary>
    public static uint* CreateSaturationBrightnessPixels(float hue, int top, int left, int right, int bottom, int width, int height)
    {
        uint* pixels = (uint*)Module1.@new((uint)((right - left) * (bottom - top) * 4));
        Vector3 color;
        for (int y = top; y < bottom; y++)
            for (int x = left; x < right; x++)
            {
                color.x = hue;
                color.y = (float)x / width;
                color.z = (float)(height - y) / height;
                Module1.ConvertHsvToRgb(&color);
                pixels[(y - top) * (right - left) + (x - left)] = 0xff000000u | (uint)((int)(color.x * 255) << 16 | (int)(color.y * 255) << 8 | (int)(color.z * 255));
            }
        return pixels;
    }

    public static void delete(uint* pixels)
    {
        Module1.delete(pixels);
    }
}

namespace PGImageNET
{
    /// <summary>
    /// Direct pixel access to a bitmap, locked until Release.
    /// </summary>
    public unsafe class FastBitmap
    {
        private Bitmap Image;
        private BitmapData Data;

        public FastBitmap(Bitmap image)
        {
            Image = image;
            Data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        }

        public Color GetPixel(int x, int y)
        {
            return Color.FromArgb(*(int*)((byte*)Data.Scan0 + y * Data.Stride + x * 4));
        }

        public void SetPixel(int x, int y, Color color)
        {
            *(int*)((byte*)Data.Scan0 + y * Data.Stride + x * 4) = color.ToArgb();
        }

        public void Release()
        {
            Image.UnlockBits(Data);
        }
    }
}
