/*
 * Reads the all-record-mode release settings from an XML document into a ReleaseSettingsInfo. The
 * ReleaseSettingInfo element under the document root is scanned twice. The first pass reads its
 * flat name/value Item children into scalar fields. The second pass treats each child as a group
 * and builds pixel-type entries together with their output file kinds. A bad single value falls
 * back to a default, and any other exception ends parsing with whatever was filled so far.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class DocumentTypeBeanManager
    {
        #region 全記録方式メンバ

        /// <summary>
        /// 全記録方式のリリース設定を取得する。
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public ReleaseSettingsInfo GetReleaseSettingInfo(XmlDocument xmlDoc)
        {
            ReleaseSettingsInfo releaseSettingsInfo = new ReleaseSettingsInfo();
            try
            {
                //<ReleaseSettingInfo>
                //  <Item name="PaperSupplyType" value="0"></Item>
                //  <Item name="PaperSupplyValue" value="1"></Item>
                // <Item name="CarrierSheetValue" value="除去紙情報ファイル名"></Item>
                // <Item name="DivideMode" value="0"></Item>
                //</ReleaseSettingInfo>
                XmlNode root = xmlDoc.DocumentElement;
                // If the element is absent this is null, the loop below throws, and the outer
                // catch returns the still-empty settings object.
                XmlNode rootChild = xmlDoc.SelectSingleNode(root.Name + "/ReleaseSettingInfo");

                // Each child is matched by its name attribute. Unknown names are ignored, and a
                // repeated name overwrites the earlier value.
                foreach (XmlElement node in rootChild)
                {
                    if (node.GetAttribute("name").Equals("PaperSupplyType"))
                    {
                        try
                        {
                            // The numeric value is cast straight to the enum, so "0" maps to enum
                            // value 0. A non-numeric value lands in the catch and becomes NONE.
                            releaseSettingsInfo.PaperSupplyType = (DocumentTypeBean.PAPER_SUPPLY_KIND)Int32.Parse(node.GetAttribute("value"));
                        }
                            catch
                            {
                                releaseSettingsInfo.PaperSupplyType = DocumentTypeBean.PAPER_SUPPLY_KIND.NONE;
                            }
                    }
                    if (node.GetAttribute("name").Equals("PaperSupplyValue"))
                    {
                        try
                        {
                            releaseSettingsInfo.PaperSupplyValue = (DocumentTypeBean.PAPER_SUPPLY_KIND)Int32.Parse(node.GetAttribute("value"));
                        }
                            catch
                            {
                                releaseSettingsInfo.PaperSupplyValue = DocumentTypeBean.PAPER_SUPPLY_KIND.NONE;
                            }
                    }
                    // This if/else-if chain is independent of the two checks above, so each Item
                    // is still tested against these names.
                    if (node.GetAttribute("name").Equals("CarrierSheetValue"))
                    {
                        releaseSettingsInfo.CarrierSheetValue = node.GetAttribute("value");
                    }
                    else if (node.GetAttribute("name").Equals("DivideMode"))
                    {
                        try
                        {
                            // Any nonzero number counts as true, so "2" gives true and "0" gives
                            // false. Unparsable text gives false.
                            releaseSettingsInfo.IsDivideMode = Int32.Parse(node.GetAttribute("value")) == 0 ? false : true;
                        }
                            catch
                            {
                                releaseSettingsInfo.IsDivideMode=false;
                            }
                    }
                }

                // Second pass over the same children. Flat Items have no children of their own, so
                // they never set isTarget and are skipped.
                foreach (XmlNode node in rootChild.ChildNodes)
                {
                    PixelTypeInfo pixeltypeInfo = new PixelTypeInfo();
                    bool isTarget = false;
                    foreach (XmlElement item in node)
                    {
                        if (item.GetAttribute("name").Equals("PixelTypeKind"))
                        {
                            isTarget = true;
                            // There is no local catch here, so a non-numeric kind aborts all
                            // remaining parsing through the outer catch.
                            pixeltypeInfo.PixcelTypeKind = (DocumentTypeBean.PIXEL_TYPE_KIND)Int32.Parse(item.GetAttribute("value"));
                        }
                    }
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        foreach (XmlElement item in childNode)
                        {
                            if (item.GetAttribute("name").Equals("OutputFileTypeKind"))
                            {
                                // The list is created on first use. Later OutputFileTypeKind
                                // values in the same group append to it.
                                if (pixeltypeInfo.OutPutFileInfoList == null)
                                {
                                    pixeltypeInfo.OutPutFileInfoList = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();
                                }
                                pixeltypeInfo.OutPutFileInfoList.Add((DocumentTypeBean.PIXEL_TYPE_KIND)Int32.Parse(item.GetAttribute("value")));
                            }
                        }
                    }
                    // Only groups that contained a PixelTypeKind Item become entries.
                    if (isTarget)
                    {
                        releaseSettingsInfo.ReleaseSettingsInfoList.Add(pixeltypeInfo);
                    }
                }
            }
            catch { }

            return releaseSettingsInfo;
        }
        #endregion
    }
}
