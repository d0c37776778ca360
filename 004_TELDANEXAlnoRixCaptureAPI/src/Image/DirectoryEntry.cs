/*
 * Reads one 12-byte TIFF directory entry from a stream and rewrites it while a TIFF is copied into
 * a new file. The constructor decodes the tag, type and count, and, when the value needs more than
 * four bytes, the file offset of that value. The copy methods write the out-of-line value or the
 * strip image data into the destination stream. They then patch bytes 8 to 11 of the held entry
 * with the new position, so WriteDE must come after them to emit the updated entry. X and Y
 * resolution values are rounded to whole numbers, either while they are copied or in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using BitMiracle.LibTiff.Classic;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    /// <summary>
    /// Directory Entry情報クラス
    /// </summary>
    public class DirectoryEntry
    {
        /// <summary>
        /// Directory Entryのサイズ
        /// </summary>
        public const int DE_SIZE = 12;

        /// <summary>
        /// 一度に読み書きする最大バイト数
        /// </summary>
        private const int PageOfBytes = 16777216;

        /// <summary>
        /// Directory Entry
        /// </summary>
        private byte[] data;

        /// <summary>
        /// TIFFタグ
        /// </summary>
        private UInt16 tag;

        /// <summary>
        /// TIFFタグ取得
        /// </summary>
        public UInt16 Tag
        {
            get { return tag; }
        }

        /// <summary>
        /// TIFFデータ型
        /// </summary>
        private Int16 type;

        /// <summary>
        /// TIFFデータ型取得
        /// </summary>
        public Int16 Type
        {
            get { return type; }
        }

        /// <summary>
        /// TIFFデータ個数
        /// </summary>
        private Int32 cnt;

        /// <summary>
        /// TIFFデータ個数取得
        /// </summary>
        public Int32 Cnt
        {
            get { return cnt; }
        }

        /// <summary>
        /// TIFFタグ値のオフセット
        /// </summary>
        private UInt32 valueOffset;

        /// <summary>
        /// TIFFタグ値のオフセット取得
        /// </summary>
        public UInt32 ValueOffset
        {
            // Zero whenever the value fits in the entry's four value bytes, because Load sets it
            // only for larger values; other methods use zero versus nonzero to tell an inline
            // value from an out-of-line one.
            get { return valueOffset; }
        }
        
        /// <summary>
        /// TIFFタグの値のバイト数
        /// </summary>
        private Int32 valueByteCnt;

        /// <summary>
        /// TIFFタグの値のバイト数取得
        /// </summary>
        public Int32 ValueByteCnt
        {
            // Computed in Load by DeType.GetValueByteCnt from the type and count.
            get { return valueByteCnt; }
        }

        /// <summary>
        /// TIFFフィールドをロードしてDirectory Entryを作成
        /// </summary>
        public DirectoryEntry(FileStream fs)
        {
            // Reads from the stream's current position, so the caller must place it at the start
            // of an entry; the stream ends just past the entry's 12 bytes.
            Load(fs);
        }

        /// <summary>
        /// 4Byteを超えるデータを書き込む
        /// </summary>
        /// <param name="src">元データ</param>
        /// <param name="dst">書き込み先</param>
        public void WriteOver4ByteValue(FileStream src, FileStream dst)
        {
            // Inline values need no copy. An out-of-line value is appended at dst's current
            // position, and the entry's value field is repointed there.
            if (valueOffset > 0)
            {
                // Taken before WriteData advances dst, so it is where the copied value begins.
                long offset = dst.Position;
                WriteData(src, dst, valueOffset, valueByteCnt);
                BitConverter.GetBytes((UInt32)offset).CopyTo(data, 8);
            }
        }

        /// <summary>
        /// TIFFフィールドをロード
        /// </summary>
        /// <param name="fs"></param>
        public byte[] LoadValueBytes(FileStream fs)
        {
            byte[] values = null;
            // Out-of-line values are read from valueOffset, which moves fs; inline values return
            // the four raw value bytes, which include padding when the value is shorter.
            if (valueOffset > 0)
            {
                fs.Seek(valueOffset, SeekOrigin.Begin);
                values = new byte[valueByteCnt];
                fs.Read(values, 0, valueByteCnt);
            }
            else
            {
                values = new byte[] { data[8], data[9], data[10], data[11] };
            }

            return values;
        }

        /// <summary>
        /// 指定オフセットのファイルの指定長のデータを書き込む
        /// </summary>
        /// <param name="src">書き込むデータ</param>
        /// <param name="dst">書き込み先</param>
        /// <param name="offset">開始位置</param>
        /// <param name="dataCnt">書き込むバイト数</param>
        public void WriteData(FileStream src, FileStream dst, long offset, long dataCnt)
        {
            // Copies dataCnt bytes starting at offset, in chunks of at most PageOfBytes (16 MiB),
            // so a large strip never needs one buffer of its full size.
            src.Seek(offset, SeekOrigin.Begin);
            long rcnt = dataCnt;
            int len = rcnt > PageOfBytes ? PageOfBytes : (int)rcnt;
            byte[] data = new byte[len];
            int rd = 0;
            do
            {
                len = rcnt > PageOfBytes ? PageOfBytes : (int)rcnt;
                rd = src.Read(data, 0, len);
                
                // For resolution tags the copied bytes are the RATIONAL numerator and denominator,
                // which are rounded before they are written.
                if (this.tag == (UInt16)TiffTag.XRESOLUTION || this.tag == (UInt16)TiffTag.YRESOLUTION)
                {
                    CeilingResolution(ref data);
                }

                dst.Write(data, 0, rd);
                rcnt -= len;
            } while (rcnt > 0);
        }

        public void CeilingResolution(FileStream fs)
        {
            // Rounds the resolution stored at valueOffset in place; fs must be writable, and
            // valueOffset must point at the 8-byte RATIONAL.
            if (this.tag == (UInt16)TiffTag.XRESOLUTION || this.tag == (UInt16)TiffTag.YRESOLUTION)
            {
                byte[] data = new byte[8];
                fs.Seek(valueOffset, SeekOrigin.Begin);
                fs.Read(data, 0, 8);
                CeilingResolution(ref data);
                fs.Seek(valueOffset, SeekOrigin.Begin);
                fs.Write(data, 0, 8);
            }
        }

        public void CeilingResolution(ref byte[] res)
        {
            if (this.tag == (UInt16)TiffTag.XRESOLUTION || this.tag == (UInt16)TiffTag.YRESOLUTION)
            {
                // The RATIONAL is a 4-byte numerator followed by a 4-byte denominator.
                UInt32 c = BitConverter.ToUInt32(res, 0);
                UInt32 d = BitConverter.ToUInt32(res, 4);

                // Example: 30001/100 = 300.01 rounds to 300, and the numerator becomes 30000 while
                // the denominator stays 100.
                double val = (double)c / (double)d;
                // Midpoints round up, e.g. 601/2 = 300.5 becomes 301, so the numerator becomes
                // 602.
                double cVal = Math.Round(val, MidpointRounding.AwayFromZero);

                // Already whole values are left unchanged.
                if (val != cVal)
                {
                    BitConverter.GetBytes((UInt32)(cVal * d)).CopyTo(res, 0);
                }
            }
        }

        /// <summary>
        /// ストリップ画像の自前書き込み
        /// </summary>
        /// <param name="src">元TIFFファイル</param>
        /// <param name="dst">新TIFFファイル</param>
        public void WriteStripData(FileStream src, FileStream dst, long[] dataCnt)
        {
            // Only the StripOffsets entry acts here; dataCnt gives each strip's byte count,
            // indexed like the offsets.
            if (tag == (UInt16)TiffTag.STRIPOFFSETS)
            {
                long[] offsets = GetStripDataCountOrOffsetArray(src);
                long[] newOffsets = new long[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    // Each strip's new offset is dst's position before its bytes are copied, so
                    // the strips are laid out back to back.
                    newOffsets[i] = dst.Position;
                    WriteData(src, dst, offsets[i], dataCnt[i]);
                }

                long offset = newOffsets[0];
                // Offsets that don't fit in four bytes are written as an array after the strip
                // data, and the entry points to that array; e.g. three LONG offsets take 12 bytes.
                if (valueByteCnt > 4)
                {
                    offset = dst.Position;
                    // Offset情報書込み
                    foreach (long o in newOffsets)
                    {
                        byte[] dat = ConvertOffsetToBytes(o);
                        dst.Write(dat, 0, dat.Length);
                    }
                    // Directory Entriデータ書き換え
                    BitConverter.GetBytes((UInt32)offset).CopyTo(data, 8);
                }
                else
                {
                    // Directory Entriデータ書き換え
                    Array.Clear(data, 8, 4);
                    // Otherwise the offsets are packed into the value field itself, e.g. one LONG
                    // or two SHORT offsets, after the unused bytes are zeroed.
                    int pos = 8;
                    foreach (long o in newOffsets)
                    {
                        byte[] dat = ConvertOffsetToBytes(o);
                        dat.CopyTo(data, pos);
                        pos += dat.Length;
                    }
                }
            }
        }

        public void WriteDE(FileStream dst)
        {
            // Writes the 12 bytes as they stand now, including any offset patched by the copy
            // methods.
            dst.Write(data, 0, DE_SIZE);
        }

        public long[] GetStripDataCountOrOffsetArray(FileStream fs)
        {
            // Reads every element of a StripOffsets or StripByteCounts value as a long; e.g. a
            // count of 3 of type LONG reads bytes 0, 4 and 8. Any other tag or element type
            // throws.
            if (tag == (UInt16)TiffTag.STRIPOFFSETS ||
                tag == (UInt16)TiffTag.STRIPBYTECOUNTS)
            {
                byte[] values = LoadValueBytes(fs);
                long[] array = new long[cnt];

                for (int i = 0; i < cnt; i++)
                {
                    switch(type)
                    {
                        case DeType.SHORT:
                            array[i] = BitConverter.ToUInt16(values, i * 2);
                            break;
                        case DeType.SSHORT:
                            array[i] = BitConverter.ToInt16(values, i * 2);
                            break;
                        case DeType.LONG:
                            array[i] = BitConverter.ToUInt32(values, i * 4);
                            break;
                        case DeType.SLONG:
                            array[i] = BitConverter.ToInt32(values, i * 4);
                            break;
                        default :
                            throw new Exception(string.Format("Not support {0} type.", type));
                    }
                }

                return array;
            }
            throw new Exception(string.Format("Do not support Tag:{0}.", tag));
        }

        private void Load(FileStream fs)
        {
            data = new byte[DE_SIZE];
            fs.Read(data, 0, DE_SIZE);

            // BitConverter decodes in host byte order, so the file's byte order must match the
            // host's.
            this.tag = BitConverter.ToUInt16(data, 0);
            this.type = BitConverter.ToInt16(data, 2);
            this.cnt = BitConverter.ToInt32(data, 4);
            this.valueByteCnt = DeType.GetValueByteCnt(this.type, this.cnt);

            // Values of four bytes or less stay in data[8..11], and valueOffset stays zero.
            if (valueByteCnt > 4)
            {
                this.valueOffset = BitConverter.ToUInt32(data, 8);
            }
        }

        private byte[] ConvertOffsetToBytes(long offset)
        {
            byte[] ret = null;

            // Encodes an offset at the width of the entry's type: 2 bytes for SHORT and SSHORT, 4
            // bytes for LONG and SLONG.
            switch (this.type)
            {
                case DeType.SHORT:
                    ret = BitConverter.GetBytes((UInt16)offset);
                    break;
                case DeType.SSHORT:
                    ret = BitConverter.GetBytes((Int16)offset);
                    break;
                case DeType.LONG:
                    ret = BitConverter.GetBytes((UInt32)offset);
                    break;
                case DeType.SLONG:
                    ret = BitConverter.GetBytes((Int32)offset);
                    break;
            }

            return ret;
        }
    }
}
