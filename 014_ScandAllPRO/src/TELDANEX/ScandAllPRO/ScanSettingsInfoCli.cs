/*
 * Keeps three natively constructed settings blocks in unmanaged memory, two pixel-type blocks (one
 * per side) and one paper-supply block, and reads or writes single ints inside them at fixed byte
 * offsets. The constructor allocates raw memory for each block, has SettingsInfoNative build it in
 * place, and stores the returned pointer. Every accessor first checks its pointer for null. On
 * null, getters return false or -1 and setters do nothing. ReleaseSettingsInfos destructs and
 * frees each block and nulls its field, and Dispose calls it. GetSettingsInfos hands out the same
 * raw pointers, which stay owned by this object and become invalid once it releases them.
 */
using System;
using System.Runtime.InteropServices;

namespace TELDANEX.ScandAllPRO
{
    public unsafe class ScanSettingsInfoCli : IDisposable
    {

        public ScanSettingsInfoCli()
        {
            // The raw 28-byte block is initialised in place by the native constructor, and the
            // field receives its return value, so the field stays null unless construction
            // succeeds; on an exception the block is freed here and the exception is rethrown.
            CPixelTypeInfo* pixelTypeInfoOneSide = (CPixelTypeInfo*)Marshal.AllocHGlobal(28);
            try
            {
                m_pixelTypeInfoOneSide = SettingsInfoNative.ConstructPixelTypeInfo(pixelTypeInfoOneSide);
            }
            catch
            {
                Marshal.FreeHGlobal((IntPtr)pixelTypeInfoOneSide);
                throw;
            }

            // The other side's block follows the same allocate, construct, and free-on-failure
            // pattern.
            CPixelTypeInfo* pixelTypeInfoOtherSide = (CPixelTypeInfo*)Marshal.AllocHGlobal(28);
            try
            {
                m_pixelTypeInfoOtherSide = SettingsInfoNative.ConstructPixelTypeInfo(pixelTypeInfoOtherSide);
            }
            catch
            {
                Marshal.FreeHGlobal((IntPtr)pixelTypeInfoOtherSide);
                throw;
            }

            // The paper-supply block is 12 bytes; the accessors below use its ints at byte offsets
            // 0 and 4.
            CPaperSupplyInfo* paperSupplyInfo = (CPaperSupplyInfo*)Marshal.AllocHGlobal(12);
            try
            {
                m_paperSupplyInfo = SettingsInfoNative.ConstructPaperSupplyInfo(paperSupplyInfo);
            }
            catch
            {
                Marshal.FreeHGlobal((IntPtr)paperSupplyInfo);
                throw;
            }
        }

        /// <summary>
        /// 画像種別を取得する。
        /// </summary>
        public bool GetPixcelTypeKindCli(bool bFront, ref int pValue)
        {
            const bool TYPE_FRAONT_SIDE = true;
            CPixelTypeInfo* pixelTypeInfo;

            // true selects the one-side block and false selects the other-side block.
            if (bFront == TYPE_FRAONT_SIDE)
            {
                pixelTypeInfo = m_pixelTypeInfoOneSide;
            }
            else
            {
                pixelTypeInfo = m_pixelTypeInfoOtherSide;
            }

            if (pixelTypeInfo != null)
            {
                // Reads the int at byte offset 4, and a stored -1 counts as unset: after
                // SetPixcelTypeKindCli(true, -1), this call returns false and leaves pValue
                // unchanged.
                int iValue = *(int*)((byte*)pixelTypeInfo + 4);
                if (iValue != -1)
                {
                    pValue = iValue;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 原稿サイズの取得種別を取得する。
        /// </summary>
        public int GetPaperSupplyTypeCli()
        {
            CPaperSupplyInfo* paperSupplyInfo = m_paperSupplyInfo;

            if (paperSupplyInfo == null)
            {
                // After release this returns -1 instead of reading freed memory.
                return -1;
            }

            // The supply type is the int at byte offset 0.
            return *(int*)paperSupplyInfo;
        }

        /// <summary>
        /// 原稿サイズの取得サイズを取得する。
        /// </summary>
        public int GetPaperSupplyValueCli()
        {
            CPaperSupplyInfo* paperSupplyInfo = m_paperSupplyInfo;

            if (paperSupplyInfo == null)
            {
                return -1;
            }

            // The supply value is the int at byte offset 4, right after the type.
            return *(int*)((byte*)paperSupplyInfo + 4);
        }

        /// <summary>
        /// 画像種別を設定する。
        /// </summary>
        public void SetPixcelTypeKindCli(Boolean bFront, int iValue)
        {
            const bool TYPE_FRAONT_SIDE = true;
            CPixelTypeInfo* pixelTypeInfo;

            // Selects the side in the same way as GetPixcelTypeKindCli, so a set followed by a get
            // with the same flag touches the same block.
            if (bFront == TYPE_FRAONT_SIDE)
            {
                pixelTypeInfo = m_pixelTypeInfoOneSide;
            }
            else
            {
                pixelTypeInfo = m_pixelTypeInfoOtherSide;
            }

            // After release the write is dropped without any error.
            if (pixelTypeInfo != null)
            {
                *(int*)((byte*)pixelTypeInfo + 4) = iValue;
            }
        }

        /// <summary>
        /// 原稿サイズの取得種別を設定する。
        /// </summary>
        public void SetPaperSupplyTypeCli(int iPaperSupplyType)
        {
            CPaperSupplyInfo* paperSupplyInfo = m_paperSupplyInfo;

            if (paperSupplyInfo != null)
            {
                *(int*)paperSupplyInfo = iPaperSupplyType;
            }
        }

        /// <summary>
        /// 原稿サイズの取得サイズを設定する。
        /// </summary>
        public void SetPaperSupplyValueCli(int iPaperSupplyValue)
        {
            CPaperSupplyInfo* paperSupplyInfo = m_paperSupplyInfo;

            if (paperSupplyInfo != null)
            {
                *(int*)((byte*)paperSupplyInfo + 4) = iPaperSupplyValue;
            }
        }

        /// <summary>
        /// 読込設定の解放を行う。
        /// </summary>
        public void ReleaseSettingsInfos()
        {
            // Each block is destructed natively before its memory is freed, because the destructor
            // must run on live memory; nulling the field makes a second call skip the block.
            CPixelTypeInfo* pixelTypeInfoOneSide = m_pixelTypeInfoOneSide;
            if (pixelTypeInfoOneSide != null)
            {
                CPixelTypeInfo* pixelTypeInfoOneSideTmp = pixelTypeInfoOneSide;
                SettingsInfoNative.DestructPixelTypeInfo(pixelTypeInfoOneSideTmp);
                Marshal.FreeHGlobal((IntPtr)pixelTypeInfoOneSideTmp);
                m_pixelTypeInfoOneSide = null;
            }

            CPixelTypeInfo* pixelTypeInfoOtherSide = m_pixelTypeInfoOtherSide;
            if (pixelTypeInfoOtherSide != null)
            {
                CPixelTypeInfo* pixelTypeInfoOtherSideTmp = pixelTypeInfoOtherSide;
                SettingsInfoNative.DestructPixelTypeInfo(pixelTypeInfoOtherSideTmp);
                Marshal.FreeHGlobal((IntPtr)pixelTypeInfoOtherSideTmp);
                m_pixelTypeInfoOtherSide = null;
            }

            CPaperSupplyInfo* paperSupplyInfo = m_paperSupplyInfo;
            if (paperSupplyInfo != null)
            {
                CPaperSupplyInfo* paperSupplyInfoTmp = paperSupplyInfo;
                SettingsInfoNative.DestructPaperSupplyInfo(paperSupplyInfoTmp);
                Marshal.FreeHGlobal((IntPtr)paperSupplyInfoTmp);
                m_paperSupplyInfo = null;
            }
        }
        /// <summary>
        /// 読込設定の情報を取得する。
        /// </summary>
        public void GetSettingsInfos(CPixelTypeInfo** pixelTypeInfoOneSide, CPixelTypeInfo** pixelTypeInfoOtherSide, CPaperSupplyInfo** paperSupplyInfo)
        {
            *pixelTypeInfoOneSide  = m_pixelTypeInfoOneSide;
            *pixelTypeInfoOtherSide = m_pixelTypeInfoOtherSide;
            *paperSupplyInfo = m_paperSupplyInfo;
        }
#region IDisposable Member

        protected virtual void Dispose(bool disposing)
        {
            // Only the true path releases the blocks; a call with false does nothing.
            if (disposing)
            {
                ReleaseSettingsInfos();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // The blocks are already released at this point, so the object needs no finalization.
            GC.SuppressFinalize(this);
        }

#endregion

        /// <summary>
        /// Null means the block was never constructed or has been released, which is the state
        /// every accessor checks.
        /// </summary>
        private   CPixelTypeInfo*    m_pixelTypeInfoOneSide = null;
        private   CPixelTypeInfo*    m_pixelTypeInfoOtherSide = null;
        private   CPaperSupplyInfo*  m_paperSupplyInfo = null;
    };
}
