/*
 * Static helpers that work on game objects through raw pointers, treating each object as a run of
 * 4-byte floats or ints at fixed offsets. Most helpers take the destination pointer first, write
 * through it, and return it so calls can be chained. The 3x4 matrix helpers share one layout (rows
 * of four floats with the translation in the last column), so their call order decides the result.
 * Renderable flag helpers read and set single bits in bytes 24 and 25, and particle accessors read
 * 32-bit addresses stored at fixed offsets. The only state shared between calls is the static akk,
 * which ape writes.
 */
using System;

internal unsafe partial class Module1
{

    internal static float floorf(float _X)
    {
        // Math.Floor rounds toward negative infinity, so -1.5f gives -2, not -1; the double result
        // is narrowed back to float.
        float floor = (float)Math.Floor(_X);

        return floor;

    }

    internal static float sqrtf(float _X)
    {
        // A negative argument yields NaN from Math.Sqrt, and the NaN passes through unchanged.
        float sqrt = (float)Math.Sqrt(_X);

        return sqrt;

    }

    internal static float floor(float _X)
    {
        // Same computation as floorf; ConvertHsvToRgb uses this overload to find its hue sector.
        float floor = (float)Math.Floor(_X);

        return floor;

    }

    internal static float SquareRoot(float val)
    {
        float sqrt = (float)Math.Sqrt(val);

        return sqrt;


    }

    internal static float Sine(float val)
    {
        // Delegates to sinf, the same call RotateMat3DAboutZ(self, angle) makes directly.
        float result = sinf(val);

        return result;


    }

    internal static float Cosine(float val)
    {
        float result = cosf(val);

        return result;


    }

    internal static float Floor(float val)
    {
        float floor = (float)Math.Floor(val);

        return floor;


    }

    internal static unsafe Vector2 *InitVector2(Vector2 *self)
    {
        // Zeroes both components by treating the vector as two adjacent floats.
        float* dst = (float*)self;
        dst[0] = 0f;
        dst[1] = 0f;

        return self;


    }

    internal static unsafe Vector2 *InitVector2(Vector2 *self, float x, float y)
    {
        float* dst = (float*)self;
        dst[0] = x;
        dst[1] = y;

        return self;


    }

    internal static unsafe Vector2 *InitVector2(Vector2 *self, Vector2 *that)
    {
        // Same copy as CopyVector2; both return self so the call can be chained.
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];

        return self;


    }

    internal static unsafe Vector2 *CopyVector2(Vector2 *self, Vector2 *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];

        return self;


    }

    /// <summary>
    /// Writes nothing, so the vector keeps whatever bytes its memory already held; callers that
    /// need zeros must set them.
    /// </summary>
    internal static unsafe Vector3 *InitVector3(Vector3 *self)
    {

        return self;


    }

    internal static unsafe Vector3 *InitVector3(Vector3 *self, Vector3 *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];

        return self;


    }

    internal static unsafe Vector3 *InitVector3(Vector3 *self, float _x, float _y, float _z)
    {
        float* dst = (float*)self;
        dst[0] = _x;
        dst[1] = _y;
        dst[2] = _z;

        return self;


    }

    internal static unsafe Vector3 *CopyVector3(Vector3 *self, Vector3 *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];

        return self;


    }

    internal static unsafe float *Vector3Component(Vector3 *self, int i)
    {

        // The byte offset is i * 4, so i = 2 gives byte 8, the third float; i must stay within 0
        // to 2 to point inside the vector, and writes through the result change the vector itself.
        return (float*)((byte*)self + i * 4);


    }

    internal static unsafe float *Vector3ComponentPointer(Vector3 *self, int i)
    {

        return (float*)((byte*)self + i * 4);


    }

    internal static unsafe bool Vector3Equals(Vector3 *self, Vector3 *rval)
    {
        float* left = (float*)self;
        float* right = (float*)rval;
        int equal;
        // Exact float comparison: 0 and -0 compare equal, and a NaN component makes the vectors
        // unequal even to themselves.
        if (left[0] == right[0] && left[1] == right[1] && left[2] == right[2])
        {
            equal = 1;
        }
        else equal = 0;

        return (byte)equal != 0;


    }

    internal static unsafe bool Vector3NotEquals(Vector3 *self, Vector3 *rval)
    {
        float* left = (float*)self;
        float* right = (float*)rval;
        int equal;
        if (left[0] == right[0] && left[1] == right[1] && left[2] == right[2])
        {
            equal = 1;
        }
        else equal = 0;

        // Negates the same test, so a NaN in any component makes this return true.
        return (byte)((byte)equal == 0 ? 1 : 0) != 0;


    }

    internal static unsafe Vector3 *Vector3Difference(Vector3 *self, Vector3 *result, Vector3 *rval)
    {
        // result may be the same memory as self or rval, because each component reads both inputs
        // before writing its own slot.
        float* dst = (float*)result;
        float* left = (float*)self;
        float* right = (float*)rval;
        dst[0] = left[0] - right[0];
        dst[1] = left[1] - right[1];
        dst[2] = left[2] - right[2];

        return result;


    }

    internal static unsafe Vector3 *Vector3Sum(Vector3 *self, Vector3 *result, Vector3 *rval)
    {
        float* dst = (float*)result;
        float* left = (float*)self;
        float* right = (float*)rval;
        dst[0] = right[0] + left[0];
        dst[1] = right[1] + left[1];
        dst[2] = right[2] + left[2];

        return result;


    }

    /// <summary>
    /// self is scaled in place and result gets the same values; for self (1, 2, 3) and scalar 2,
    /// both end as (2, 4, 6).
    /// </summary>
    internal static unsafe Vector3 *ScaleVector3(Vector3 *self, Vector3 *result, float scalar)
    {
        float* src = (float*)self;
        float* dst = (float*)result;

        float value = src[0] * scalar;
        src[0] = value;
        float value0 = src[1] * scalar;
        src[1] = value0;
        float value1 = scalar * src[2];
        src[2] = value1;

        dst[0] = value;
        dst[1] = value0;
        dst[2] = value1;

        return result;


    }

    internal static unsafe void AddVector3(Vector3 *self, Vector3 *other, Vector3 *result)
    {
        // Unlike Vector3Sum, the output is the third argument here, so swapping the argument order
        // silently writes into an input.
        float* left = (float*)self;
        float* right = (float*)other;
        float* dst = (float*)result;
        dst[0] = left[0] + right[0];
        dst[1] = left[1] + right[1];
        dst[2] = left[2] + right[2];

    }

    internal static unsafe void SubtractVector3(Vector3 *self, Vector3 *other, Vector3 *result)
    {
        float* left = (float*)self;
        float* right = (float*)other;
        float* dst = (float*)result;
        dst[0] = left[0] - right[0];
        dst[1] = left[1] - right[1];
        dst[2] = left[2] - right[2];

    }

    /// <summary>
    /// Keeps the smaller value in each component, which grows the lower corner of a box; UpdateVector3Max below
    /// is the same with the larger value.
    /// </summary>
    internal static unsafe void UpdateVector3Min(Vector3 *self, Vector3 *v)
    {
        float* dst = (float*)self;
        float* src = (float*)v;
        for (int i = 0; i < 3; i++)
        {
            float current = dst[i];
            float candidate = src[i];
            // If candidate is NaN the comparison is false and NaN is stored; if current is NaN,
            // candidate replaces it.
            dst[i] = current < candidate ? current : candidate;
        }

    }

    internal static unsafe void UpdateVector3Max(Vector3 *self, Vector3 *v)
    {
        float* dst = (float*)self;
        float* src = (float*)v;
        for (int i = 0; i < 3; i++)
        {
            float current = dst[i];
            float candidate = src[i];
            dst[i] = current > candidate ? current : candidate;
        }

    }

    /// <summary>
    /// Converts in place: on entry x, y and z hold hue in degrees, saturation and value; on exit
    /// they hold red, green and blue.
    /// </summary>
    internal static unsafe void ConvertHsvToRgb(Vector3 *self)
    {
        float* x = (float*)self;
        float* y = (float*)((byte*)self + 4);
        float* z = (float*)((byte*)self + 8);

        float hue = *x;
        float saturation = *y;
        float value = *z;

        // With zero saturation the colour is a grey, so all three channels take the value and the
        // hue is ignored.
        if (saturation == 0f)
        {
            *z = value;
            *y = value;
            *x = value;
            return;
        }

        // Only one 360 is subtracted, so 720 becomes 360, which gives sector 6 and falls to the
        // default case.
        if (hue >= 360f)
        {
            hue = hue - 360f;
        }
        // For hue 90, saturation 1, value 1: hue becomes 1.5, sector 1, fraction 0.5, p = 0, q =
        // 0.5, t = 0.5, and case 1 yields (0.5, 1, 0).
        hue = (float)(hue / 60.0);
        int sector = (int)floor(hue);
        float fraction = (float)(hue - (float)sector);
        float p = (float)((1.0 - saturation) * value);
        float q = (float)((1.0 - (double)fraction * saturation) * value);
        float t = (float)((1.0 - (1.0 - fraction) * saturation) * value);

        switch (sector)
        {
            case 0:
                *x = value;
                *y = t;
                *z = p;
                break;
            case 1:
                *x = q;
                *y = value;
                *z = p;
                break;
            case 2:
                *x = p;
                *y = value;
                *z = t;
                break;
            case 3:
                *x = p;
                *y = q;
                *z = value;
                break;
            case 4:
                *x = t;
                *y = p;
                *z = value;
                break;
            // Covers sector 5 and any other sector, such as those from a negative hue or a hue of
            // 720 or more.
            default:
                *x = value;
                *y = p;
                *z = q;
                break;
        }

    }

    internal static unsafe void* @new(uint size, void *_Where)
    {


        // Returns the supplied address, so the object is built in memory the caller already holds;
        // size is not read.
        return _Where;


    }


    internal static unsafe void delete(void *memory, void *place)
    {

    }


    internal static unsafe std._Iterator_base *InitIteratorBase(std._Iterator_base *self)
    {
        *(int*)self = 0;

        return self;


    }

    internal static unsafe sbyte *GetLogicErrorMessage(std.logic_error *self)
    {

        // The message is read from the object at offset 12 inside the exception; GetRuntimeErrorMessage uses the same
        // offset.
        return GetStringText((std.String*)((byte*)self + 12));


    }

    internal static unsafe sbyte *GetRuntimeErrorMessage(std.runtime_error *self)
    {

        return GetStringText((std.String*)((byte*)self + 12));


    }

    internal static unsafe alFlags *CopyFlags(alFlags *self, alFlags *that)
    {
        *(int*)self = *(int*)that;

        return self;


    }

    /// <summary>
    /// Like InitVector3, it writes nothing, leaving existing memory as it was.
    /// </summary>
    internal static unsafe Vector4 *InitVector4(Vector4 *self)
    {

        return self;


    }

    internal static unsafe Vector4 *InitVector4(Vector4 *self, Vector4 *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];

        return self;


    }

    internal static unsafe Vector4 *CopyVector4(Vector4 *self, Vector4 *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];

        return self;


    }

    internal static unsafe void SetVector4Components(Vector4 *self, float x, float y, float z, float w)
    {
        float* dst = (float*)self;
        dst[0] = x;
        dst[1] = y;
        dst[2] = z;
        dst[3] = w;


    }

    internal static unsafe float *Vector4Component(Vector4 *self, int i)
    {

        return (float*)((byte*)self + i * 4);


    }

    internal static unsafe float *Vector4ComponentPointer(Vector4 *self, int i)
    {

        return (float*)((byte*)self + i * 4);


    }

    internal static unsafe bool Vector4Equals(Vector4 *self, Vector4 *other)
    {
        float* left = (float*)self;
        float* right = (float*)other;
        int equal;
        // The same exact comparison rules as Vector3Equals apply, with the fourth component added.
        if (left[0] == right[0] && left[1] == right[1] && left[2] == right[2] && left[3] == right[3])
        {
            equal = 1;
        }
        else equal = 0;

        return (byte)equal != 0;


    }

    internal static unsafe bool Vector4NotEquals(Vector4 *self, Vector4 *other)
    {


        return (byte)(!Vector4Equals(self, other) ? 1 : 0) != 0;


    }

    internal static unsafe Mat3DClass *InitMat3D(Mat3DClass *self, Mat3DClass *that)
    {
        CopyMat3D(self, that);

        return self;


    }

    internal static unsafe Mat3DClass *InitMat3D(Mat3DClass *self, bool identity)
    {
        // Writes the identity in the 3x4 layout used by every Mat3D helper here: diagonal at 0, 5
        // and 10, translation column at 3, 7 and 11.
        float* m = (float*)self;
        m[0] = 1f;
        m[1] = 0f;
        m[2] = 0f;
        m[3] = 0f;
        m[4] = 0f;
        m[5] = 1f;
        m[6] = 0f;
        m[7] = 0f;
        m[8] = 0f;
        m[9] = 0f;
        m[10] = 1f;
        m[11] = 0f;

        return self;


    }

    internal static unsafe void RotateMat3DAboutZ(Mat3DClass *self, float angle)
    {
        // Computes sine and cosine once and hands them to the overload that does the matrix work.
        float s = sinf(angle);
        float c = cosf(angle);
        RotateMat3DAboutZ(self, s, c);

    }

    internal static unsafe void TranslateMat3D(Mat3DClass *self, Vector3 *t)
    {
        float* v = (float*)t;
        TranslateMat3D(self, v[0], v[1], v[2]);
    }

    internal static unsafe void ScaleMat3D(Mat3DClass *self, Vector3 *scale)
    {
        float* v = (float*)scale;
        ScaleMat3D(self, v[0], v[1], v[2]);
    }

    internal static unsafe void MakeMat3DIdentity(Mat3DClass *self)
    {
        float* m = (float*)self;
        m[0] = 1f;
        m[1] = 0f;
        m[2] = 0f;
        m[3] = 0f;
        m[4] = 0f;
        m[5] = 1f;
        m[6] = 0f;
        m[7] = 0f;
        m[8] = 0f;
        m[9] = 0f;
        m[10] = 1f;
        m[11] = 0f;


    }

    /// <summary>
    /// Copies all 12 floats, including the translation column.
    /// </summary>
    internal static unsafe void CopyMat3D(Mat3DClass *self, Mat3DClass *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        for (int i = 0; i < 12; i++)
        {
            dst[i] = src[i];
        }


    }

    /// <summary>
    /// Mixes columns 0 and 1 of each row, which post-multiplies by a rotation about Z; the
    /// translation column is left alone, so the rotation acts in the matrix's local frame.
    /// </summary>
    internal static unsafe void RotateMat3DAboutZ(Mat3DClass *self, float s, float c)
    {
        float* m = (float*)self;
        for (int row = 0; row < 3; row++)
        {
            // Both entries are read before either is written; writing column 0 first would corrupt
            // the input to column 1.
            float value = m[row * 4];
            float value0 = m[row * 4 + 1];
            // Rotating identity by 90 degrees (s = 1, c = 0) turns row 0 into (0, -1, 0) and row 1
            // into (1, 0, 0).
            m[row * 4] = value0 * s + value * c;
            m[row * 4 + 1] = value0 * c - value * s;
        }

    }

    /// <summary>
    /// Scales columns 0, 1 and 2 by s1, s2 and s3 and leaves the translation untouched; identity
    /// scaled by (2, 3, 4) gets diagonal 2, 3, 4.
    /// </summary>
    internal static unsafe void ScaleMat3D(Mat3DClass *self, float s1, float s2, float s3)
    {
        float* m = (float*)self;
        m[0] = m[0] * s1;
        m[1] = m[1] * s2;
        m[2] = m[2] * s3;
        m[4] = s1 * m[4];
        m[5] = m[5] * s2;
        m[6] = s3 * m[6];
        m[8] = m[8] * s1;
        m[9] = s2 * m[9];
        m[10] = m[10] * s3;

    }

    /// <summary>
    /// Moves the translation through the current rotation and scale: each of entries 3, 7 and 11
    /// gains its row's dot product with (x, y, z). This means the call order with RotateMat3DAboutZ and ScaleMat3D
    /// matters.
    /// </summary>
    internal static unsafe void TranslateMat3D(Mat3DClass *self, float x, float y, float z)
    {
        float* m = (float*)self;
        m[3] = m[1] * y + m[0] * x + m[2] * z + m[3];
        m[7] = m[4] * x + m[5] * y + m[6] * z + m[7];
        m[11] = m[8] * x + m[9] * y + m[10] * z + m[11];

    }

    /// <summary>
    /// Reads the translation column (entries 3, 7, 11) into the vector; SetMat3DTranslation below
    /// writes the same entries.
    /// </summary>
    internal static unsafe void GetMat3DTranslation(Mat3DClass *self, Vector3 *set_trans)
    {
        float* m = (float*)self;
        float* v = (float*)set_trans;
        v[0] = m[3];
        v[1] = m[7];
        v[2] = m[11];


    }

    internal static unsafe void SetMat3DTranslation(Mat3DClass *self, Vector3 *trans)
    {
        float* m = (float*)self;
        float* v = (float*)trans;
        m[3] = v[0];
        m[7] = v[1];
        m[11] = v[2];


    }

    /// <summary>
    /// Copies rhs into self, then self into result, and returns result; both destinations end with
    /// the same six floats.
    /// </summary>
    internal static unsafe Box3Class *CopyBox3(Box3Class *self, Box3Class *result, Box3Class *rhs)
    {
        float* box = (float*)self;
        float* src = (float*)rhs;
        float* dst = (float*)result;

        box[0] = src[0];
        box[1] = src[1];
        box[2] = src[2];
        box[3] = src[3];
        box[4] = src[4];
        box[5] = src[5];

        dst[0] = box[0];
        dst[1] = box[1];
        dst[2] = box[2];
        dst[3] = box[3];
        dst[4] = box[4];
        dst[5] = box[5];

        return result;


    }

    internal static unsafe Box3Class *InitBox3(Box3Class *self, Box3Class *that)
    {
        float* dst = (float*)self;
        float* src = (float*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];
        dst[4] = src[4];
        dst[5] = src[5];

        return self;


    }

    /// <summary>
    /// Writes nothing; the box keeps its previous contents.
    /// </summary>
    internal static unsafe Box3Class *InitBox3(Box3Class *self)
    {

        return self;


    }

    internal static unsafe Box3Class *InitBox3(Box3Class *self, Vector3 *p0, Vector3 *p1)
    {
        // Delegates the setup from the two points to ConstructBox3.
        ConstructBox3(self, p0, p1);

        return self;


    }

    internal static unsafe GenericMultiLinkedListIterator *CopyMultiLinkedListIterator(GenericMultiLinkedListIterator *self, GenericMultiLinkedListIterator *that)
    {
        // The iterator is two ints, copied word by word.
        int* dst = (int*)self;
        int* src = (int*)that;
        dst[0] = src[0];
        dst[1] = src[1];

        return self;


    }

    /// <summary>
    /// Empty body; calling it has no effect on the renderable.
    /// </summary>
    internal static unsafe void ant(alRenderable *self, float value)
    {

    }

    internal static unsafe void anu(alRenderable *self, alRenderContext *context)
    {

    }

    internal static unsafe void anv(alRenderable *self, alRenderContext *context)
    {

    }

    internal static unsafe void anw(alRenderable *self, alScene *scene)
    {

    }

    internal static unsafe void anx(alRenderable *self, alScene *scene)
    {

    }


    internal static unsafe void anz(alRenderable *self, alRenderable *other)
    {

    }

    internal static unsafe bool aoa(alRenderable *self, alSegmentCollisionTest *test)
    {


        // Returns false whatever the test holds.
        return false;


    }

    internal static unsafe bool aoa(alRenderable *self, Box3Class *box)
    {


        // Returns false whatever the box holds.
        return false;


    }

    internal static unsafe void aob(alRenderable *self, bool onoff)
    {
        // Sets bit 6 (mask 64) of the byte at offset 25 to onoff while keeping the other bits,
        // using the same xor-mask step as aoh.
        byte* flags = (byte*)self + 25;
        *(sbyte*)flags = (sbyte)((((onoff ? 1 : 0) << 6 ^ *flags) & 64) ^ *flags);

    }

    internal static unsafe void aoc(alRenderable *self)
    {

    }

    internal static unsafe void aod(alRenderable *self)
    {

    }

    internal static unsafe Box3Class *GetRenderableBox(alRenderable *self)
    {
        // bmj is called on the address 16 bytes before self with 0 before the box is returned; the
        // box lives 112 bytes into self, so the pointer refers to the renderable's own memory.
        bmj((alRenderable*)((byte*)self - 16), 0);

        return (Box3Class*)((byte*)self + 112);


    }

    internal static unsafe bool aof(alRenderable *self)
    {
        // Reads the flag byte at offset 24.
        byte flags = *((byte*)self + 24);
        int rval;
        // True if bit 0, 2 or 3 is set; bmi is consulted only when all three are clear, because &&
        // stops at the first false test.
        if ((byte)(flags & 1) == 0 && (byte)(flags & 4) == 0 && (byte)(flags & 8) == 0 && !bmi(self))
        {
            rval = 0;
        }
        else rval = 1;

        return (byte)rval != 0;


    }

    internal static unsafe bool aog(alRenderable *self)
    {
        byte* flags = (byte*)self + 24;
        // Reports bit 0 of byte 24, the bit aoh sets.
        return (byte)(*flags & 1) != 0;


    }

    internal static unsafe void aoh(alRenderable *self, bool onoff)
    {
        // (v ^ f) & mask ^ f keeps f outside mask and takes v inside it; for f = 0b0101, aoi with
        // onoff true gives ((0b0010 ^ 0b0101) & 2) ^ 0b0101 = 0b0111.
        byte* flags = (byte*)self + 24;
        *(sbyte*)flags = (sbyte)((((onoff ? 1 : 0) ^ *flags) & 1) ^ *flags);

    }

    internal static unsafe void aoi(alRenderable *self, bool onoff)
    {
        // Same step for bit 1 (mask 2).
        byte* flags = (byte*)self + 24;
        *(sbyte*)flags = (sbyte)((((onoff ? 1 : 0) << 1 ^ *flags) & 2) ^ *flags);

    }

    internal static unsafe bool aoj(alRenderable *self)
    {
        byte* flags = (byte*)self + 24;
        // Masks bit 2 and shifts it down to 0 or 1 before testing it.
        return ((byte)(*flags & 4) >> 2) != 0;


    }

    internal static unsafe void aok(alRenderable *self, bool onoff)
    {
        // Sets bit 2, the bit aoj reads.
        byte* flags = (byte*)self + 24;
        *(sbyte*)flags = (sbyte)((((onoff ? 1 : 0) << 2 ^ *flags) & 4) ^ *flags);

    }

    internal static unsafe bool aol(alRenderable *self)
    {
        byte* flags = (byte*)self + 24;
        // Reads bit 3 (mask 8), the bit aom sets.
        return ((byte)(*flags & 8) >> 3) != 0;


    }

    internal static unsafe void aom(alRenderable *self, bool onoff)
    {
        byte* flags = (byte*)self + 24;
        *(sbyte*)flags = (sbyte)((((onoff ? 1 : 0) << 3 ^ *flags) & 8) ^ *flags);

    }

    internal static unsafe alColor *CopyColor(alColor *self, alColor *that)
    {
        *(int*)self = *(int*)that;

        return self;


    }

    internal static unsafe Vector3i *CopyVector3i(Vector3i *self, Vector3i *that)
    {
        // CopyVector3i returns self for chaining; SetVector3i does the same copy without a return
        // value.
        int* dst = (int*)self;
        int* src = (int*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];

        return self;


    }

    internal static unsafe void SetVector3i(Vector3i *self, Vector3i *that)
    {
        int* dst = (int*)self;
        int* src = (int*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];


    }

    /// <summary>
    /// Writes nothing, like the other parameterless Init helpers.
    /// </summary>
    internal static unsafe Vector4i *InitVector4i(Vector4i *self)
    {

        return self;


    }

    internal static unsafe Vector4i *InitVector4i(Vector4i *self, Vector4i *that)
    {
        int* dst = (int*)self;
        int* src = (int*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];

        return self;


    }

    internal static unsafe void SetVector4i(Vector4i *self, Vector4i *that)
    {
        int* dst = (int*)self;
        int* src = (int*)that;
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];


    }

    internal static unsafe alPGPSpawner *GetParticleSpawner(alPGParticle *self)
    {
        // The spawner address is stored as a 32-bit unsigned value at offset 44 and converted back
        // to a pointer.
        return (alPGPSpawner*)*(uint*)((byte*)self + 44);


    }

    internal static unsafe alPGPBuffer *GetParticleBuffer(alPGParticle *self)
    {
        // The buffer address is read the same way, from offset 40.
        return (alPGPBuffer*)*(uint*)((byte*)self + 40);


    }

    internal static unsafe void aov(alSceneEffectsParams *self, bool onoff)
    {
        *(bool*)self = onoff;


    }

    internal static unsafe void aow(alSceneEffectsParams *self, bool onoff)
    {
        *(bool*)((byte*)self + 1) = onoff;


    }

    internal static unsafe Mat4Class *InitMat4(Mat4Class *self, Mat4Class *that)
    {
        CopyMat4(self, that);

        return self;


    }

    internal static unsafe void CopyMat4(Mat4Class *self, Mat4Class *that)
    {
        // Copies all 16 floats of the 4x4 matrix in order.
        float* dst = (float*)self;
        float* src = (float*)that;
        for (int i = 0; i < 16; i++)
        {
            dst[i] = src[i];
        }


    }

    internal static unsafe int ParticleGroupParticleCount(alPGParticleGroup *self)
    {
        // The int at offset 700 is the start of a range of 4-byte entries and the int at offset
        // 704 is its end.
        uint first = (uint)(*(int*)((byte*)self + 696 + 4));
        int count;
        if (first == 0u)
        {
            // A zero start means no storage, so the count is 0 without reading the end.
            count = 0;
        }
        else
        {
            // The byte span is divided by 4 through >> 2; a start of 1000 and an end of 1040 give
            // 10 entries.
            count = (*(int*)((byte*)self + 696 + 8) - (int)first) >> 2;
        }

        return count;

    }

    internal static void ape(bool onoff)
    {


        // Stores onoff in the static akk, the only state this class shares between calls.
        akk = onoff;


    }

    internal static unsafe alLightFieldSource *GetParticleGroupLightFieldSource(alPGParticleGroup *self)
    {
        // Reads the light field source address as a 32-bit value at offset 804.
        return (alLightFieldSource*)*(uint*)((byte*)self + 804);


    }

    internal static unsafe alPrimVertex *CopyPrimVertex(alPrimVertex *self, alPrimVertex *source)
    {
        float* dst = (float*)self;
        float* src = (float*)source;
        // Six 4-byte slots are copied; slot 3 goes through an int pointer so its 32 bits move
        // unchanged rather than as a float value.
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        ((int*)dst)[3] = ((int*)src)[3];
        dst[4] = src[4];
        dst[5] = src[5];

        return self;


    }

    internal static unsafe alLitVertex *CopyLitVertex(alLitVertex *self, alLitVertex *source)
    {
        float* dst = (float*)self;
        float* src = (float*)source;
        // Nine 4-byte slots are copied; slot 6 goes through an int pointer so its bits move
        // unchanged.
        dst[0] = src[0];
        dst[1] = src[1];
        dst[2] = src[2];
        dst[3] = src[3];
        dst[4] = src[4];
        dst[5] = src[5];
        ((int*)dst)[6] = ((int*)src)[6];
        dst[7] = src[7];
        dst[8] = src[8];

        return self;


    }
}
