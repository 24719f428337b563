/*
 * Decodes arrays of 32-bit ints and floats from a binary stream in two block layouts, chosen by
 * which subclass of the abstract reader the caller holds. In both layouts the values come in
 * blocks whose header gives the block size in bytes, divided by 4 to get the element count. The v4
 * int and float readers use a 16-bit size, a skipped 16-bit field and a skipped 32-bit trailer,
 * while v4 CreateFloat and the v5 readers use a one-byte size and a one-byte trailer. Each reader
 * fills an array of the requested length and tracks Min and Max as it goes. It stops once that
 * many elements have been read. Any failure is rethrown wrapped in BaseEcxeption, whose Message
 * then shows the inner exception's message.
 */
using System;
using System.IO;

namespace Temper.Model.FileAccessors
{
    /// <summary>
    /// Base file accessor
    /// </summary>
    public abstract class BaseFileAccessor
    {
        /// <summary>
        /// Read int
        /// </summary>
        public abstract ValneTix.ExtArray<int> ReadInt32(int length, BinaryReader br);

        /// <summary>
        /// Read float
        /// </summary>
        public abstract ValneTix.ExtArray<float> ReadFloat(int length, BinaryReader br);

        /// <summary>
        /// Create float
        /// </summary>
        public abstract ValneTix.ExtArray<float> CreateFloat(int length, BinaryReader br);
    }

    /// <summary>
    /// Reads file v4
    /// </summary>
    public class FileAccessor4 : BaseFileAccessor
    {
        /// <summary>
        /// Rejects a length whose values alone, at 4 bytes each, would run past the end of a
        /// seekable stream; the long cast keeps a length near int.MaxValue from overflowing when
        /// multiplied. Block headers are not counted, so passing this does not prove the whole
        /// array is present, and non-seekable streams are not checked.
        /// </summary>
        private static void CheckLength(int length, BinaryReader br)
        {
            Stream s = br.BaseStream;
            if (length > 0 && s.CanSeek && (long)length * 4 > s.Length - s.Position)
                throw new InvalidDataException("Array length exceeds the remaining data.");
        }

        /// <summary>
        /// Keeps a block from writing past the end of the array: with 10 elements left, a header of
        /// 48 bytes (12 values) throws instead of overrunning.
        /// </summary>
        private static void CheckBlock(int count, int remaining)
        {
            if (count > remaining)
                throw new InvalidDataException("Block size exceeds the array length.");
        }

        /// <summary>
        /// Read array of int
        /// </summary>
        public override ValneTix.ExtArray<int> ReadInt32(int length, BinaryReader br)
        {
            try
            {
                CheckLength(length, br);
                ValneTix.ExtArray<int> array = new ValneTix.ExtArray<int>();
                array.Array = new int[length];
                // Min and Max start at opposite extremes so the first value read replaces both;
                // with length 0 the loop never runs and they stay at int.MaxValue and
                // int.MinValue.
                array.Min = int.MaxValue;
                array.Max = int.MinValue;

                int startPos = 0;
                while (startPos < length)
                {
                    // The 16-bit header is a byte count, so 40 gives 10 ints; the following 16
                    // bits are read and discarded so the next read lands on the first value.
                    int intCountPerBlock = br.ReadInt16() / 4;
                    CheckBlock(intCountPerBlock, length - startPos);
                    br.ReadInt16();//skip 

                    for (int i = 0; i < intCountPerBlock; i++)
                    {
                        int val = br.ReadInt32();
                        array.Array[startPos] = val;
                        array.Min = Math.Min(val, array.Min);
                        array.Max = Math.Max(val, array.Max);
                        startPos++;
                    }

                    // Consuming the 32-bit trailer leaves the stream at the next block's header
                    // for the following pass.
                    br.ReadInt32(); //skip 
                }

                return array;
            }
            catch (Exception e)
            {
                // Every failure is wrapped in one exception type, with the original kept as
                // InnerException. That includes InvalidDataException from the checks and
                // EndOfStreamException from a short stream.
                throw new ValneTix.BaseEcxeption(e);
            }
        }
        /// <summary>
        /// Create array of float
        /// </summary>
        public override ValneTix.ExtArray<float> CreateFloat(int length, BinaryReader br)
        {
            try
            {
                CheckLength(length, br);
                ValneTix.ExtArray<float> array = new ValneTix.ExtArray<float>();
                array.Array = new float[length];
                int startPos = 0;
                array.Min = float.MaxValue;
                // float.MinValue is the most negative finite float, not the smallest positive one,
                // so any finite value read replaces it as Max.
                array.Max = float.MinValue;
                while (startPos < length)
                {
                    byte size = br.ReadByte();
                    // Here the header is a single byte: 0x81 becomes 0x80, giving 128 / 4 = 32
                    // floats, while a byte of 0x40 gives 16.
                    if (size == 0x81) size--;
                    int floatCountPerBlock = size / 4;
                    CheckBlock(floatCountPerBlock, length - startPos);
                    for (int i = 0; i < floatCountPerBlock; i++)
                    {
                        float val = br.ReadSingle();
                        array.Array[startPos] = val;
                        array.Min = Math.Min(val, array.Min);
                        array.Max = Math.Max(val, array.Max);
                        startPos++;
                    }
                    // One trailing byte follows each block and is skipped.
                    br.ReadByte();
                }
                return array;
            }
            catch (Exception e)
            {
                throw new ValneTix.BaseEcxeption(e);
            }
        }
        /// <summary>
        /// Read array of float
        /// </summary>
        public override ValneTix.ExtArray<float> ReadFloat(int length, BinaryReader br)
        {
            try
            {
                CheckLength(length, br);
                ValneTix.ExtArray<float> array = new ValneTix.ExtArray<float>();
                array.Array = new float[length];
                array.Min = float.MaxValue;
                array.Max = float.MinValue;

                int startPos = 0;
                while (startPos < length)
                {
                    // Same framing as ReadInt32 above (16-bit byte count, 16 skipped bits, then a
                    // 32-bit trailer); only the value type differs.
                    int floatCountPerBlock = br.ReadInt16() / 4;
                    CheckBlock(floatCountPerBlock, length - startPos);
                    br.ReadInt16();//skip 

                    for (int i = 0; i < floatCountPerBlock; i++)
                    {
                        float val = br.ReadSingle();
                        array.Array[startPos] = val;
                        array.Min = Math.Min(val, array.Min);
                        array.Max = Math.Max(val, array.Max);
                        startPos++;
                    }

                    br.ReadInt32();//skip 
                }

                return array;
            }
            catch (Exception e)
            {
                throw new ValneTix.BaseEcxeption(e);
            }
        }
    }

    /// <summary>
    /// Reads file v5
    /// </summary>
    public class FileAccessor5 : BaseFileAccessor
    {
        private static void CheckLength(int length, BinaryReader br)
        {
            Stream s = br.BaseStream;
            if (length > 0 && s.CanSeek && (long)length * 4 > s.Length - s.Position)
                throw new InvalidDataException("Array length exceeds the remaining data.");
        }

        private static void CheckBlock(int count, int remaining)
        {
            if (count > remaining)
                throw new InvalidDataException("Block size exceeds the array length.");
        }

        /// <summary>
        /// Read array of int
        /// </summary>
        public override ValneTix.ExtArray<int> ReadInt32(int length, BinaryReader br)
        {
            try
            {
                CheckLength(length, br);
                ValneTix.ExtArray<int> array = new ValneTix.ExtArray<int>();
                array.Array = new int[length];
                int startPos = 0;
                array.Min = int.MaxValue;
                array.Max = int.MinValue;

                while (startPos < length)
                {
                    // v5 ints use the one-byte block header of FileAccessor4.CreateFloat, not the
                    // 16-bit header of v4 ReadInt32.
                    byte size = br.ReadByte();
                    if (size == 0x81) size--;
                    int intCountPerBlock = size / 4;
                    CheckBlock(intCountPerBlock, length - startPos);
                    for (int i = 0; i < intCountPerBlock; i++)
                    {
                        int val = br.ReadInt32();
                        array.Array[startPos] = val;
                        array.Min = Math.Min(val, array.Min);
                        array.Max = Math.Max(val, array.Max);
                        startPos++;
                    }
                    // Skips the one-byte trailer so the next pass reads the following block's size
                    // byte.
                    br.ReadByte(); 
                }
                return array;
            }
            catch (Exception e)
            {
                throw new ValneTix.BaseEcxeption(e);
            }
        }
        /// <summary>
        /// Create array of float
        /// </summary>
        public override ValneTix.ExtArray<float> CreateFloat(int length, BinaryReader br)
        {
            try
            {
                // Reads nothing from the stream: every element is 1, and so are Min and Max.
                ValneTix.ExtArray<float> array = new ValneTix.ExtArray<float>(); 
                // No CheckLength call is made because no bytes are consumed; with length 0 the
                // array is empty and Min and Max stay at float.MaxValue and float.MinValue.
                array.Array = new float[length];
                int startPos = 0;
                array.Min = float.MaxValue;
                array.Max = float.MinValue;
                while (startPos < length)
                {
                    array.Array[startPos] = 1;
                    array.Min = Math.Min(1, array.Min);
                    array.Max = Math.Max(1, array.Max);
                    startPos++;
                }
                return array;
            }
            catch (Exception e)
            {
                throw new ValneTix.BaseEcxeption(e);
            }
        }
        /// <summary>
        /// Read array of float
        /// </summary>
        public override ValneTix.ExtArray<float> ReadFloat(int length, BinaryReader br)
        {
            try
            {
                CheckLength(length, br);
                ValneTix.ExtArray<float> array = new ValneTix.ExtArray<float>();
                array.Array = new float[length];
                int startPos = 0;
                array.Min = float.MaxValue;
                array.Max = float.MinValue;
                while (startPos < length)
                {
                    // Same one-byte framing as ReadInt32 in this class, reading floats instead of
                    // ints.
                    byte size = br.ReadByte();
                    if (size == 0x81) size--;
                    int floatCountPerBlock = size / 4;
                    CheckBlock(floatCountPerBlock, length - startPos);
                    for (int i = 0; i < floatCountPerBlock; i++)
                    {
                        float val = br.ReadSingle();
                        array.Array[startPos] = val;
                        array.Min = Math.Min(val, array.Min);
                        array.Max = Math.Max(val, array.Max);
                        startPos++;
                    }
                    br.ReadByte(); 
                }
                return array;
            }
            catch (Exception e)
            {
                throw new ValneTix.BaseEcxeption(e);
            }
        }
    }
}
