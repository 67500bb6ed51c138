/*
 * Supplies watermark preset text, tooltip captions, colors and rotations by item index to native
 * code, which reaches this object through a proxy site. Init must run after construction: it
 * registers the site and fills four lists from data sources held by the frame engine's
 * DataSourceManager. The getters then answer by index. Each falls back to a fixed value when the
 * index is past the end of its list, so the lists may differ in length.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Talretec.Controls;
using HwordAppModule;

namespace Hword
{
    /// <summary>
    /// 水印预览工具,其他比较通用的工具集类也可以建到这里
    /// </summary>
    public class HwordWaterMarkPreviewUtil : IHwordWaterMarkPreviewUtilSiteProxy
    {
        /// <summary>
        /// 代理,如果C++不需要调用下面的函数, 则不用申明函数
        /// </summary>
        private HwordAppModule.HwordWaterMarkPreviewUtilProxy Proxy = null;
        private HwordFrameEngine FrameEngine = null;
        /// <summary>
        /// 水印文字
        /// </summary>
        private String WaterMarkTextDataSourceID = "IDD_WaterMarkTextList";
        /// <summary>
        /// 水印旋转角度
        /// </summary>
        private String WaterMarkRotationDataSourceID = "IDD_WaterMarkColorList";
        /// <summary>
        /// 水印颜色
        /// </summary>
        private String WaterMarkColorDataSourceID = "IDD_WaterMarkRotationList";

        /// <summary>
        /// 水印文字列表
        /// </summary>
        private List<String> WaterMarkTextList = new List<String>();
        /// <summary>
        /// 水印工具提示文字列表
        /// </summary>
        private List<String> WaterMarkTooltipCaptionList = new List<String>();
        /// <summary>
        /// 水印颜色列表
        /// </summary>
        private List<UInt32> WaterMarkColorList = new List<uint>();
        /// <summary>
        /// 水印旋转角度列表
        /// </summary>
        private List<Single> WaterMarkRotationList = new List<Single>();

        public HwordWaterMarkPreviewUtil(HwordFrameEngine frameEngine)
        {
            Proxy = new HwordWaterMarkPreviewUtilProxy();
            this.FrameEngine = frameEngine;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Init appends to the lists without clearing them, so each call adds another full set
            // of entries.
            Proxy.SetWaterMarkPreviewUtilSite(this);
            DataSource textSource;
            textSource = FrameEngine.DataSourceManager.GetAt(WaterMarkTextDataSourceID);
            DataSource colorSource;
            // colorSource fills the color list and rotationSource the rotation list, whatever
            // the id field names say.
            colorSource = FrameEngine.DataSourceManager.GetAt(WaterMarkRotationDataSourceID);
            DataSource rotationSource;
            rotationSource = FrameEngine.DataSourceManager.GetAt(WaterMarkColorDataSourceID);

            foreach (Data data in textSource)
            {
                WaterMarkTextList.Add(data.Caption);
            }

            // A caption that appears once becomes its own tooltip; a repeated caption gets its
            // occurrence number, counted up to and including itself, so texts A, B, A give
            // tooltips "A 1", "B", "A 2".
            for(int i = 0; i < WaterMarkTextList.Count; i++)
            {
                int count = 0;
                for (int j = 0; j < WaterMarkTextList.Count; j++)
                {
                    if (WaterMarkTextList[i] == WaterMarkTextList[j])
                    {
                        count++;
                    }
                }
                if (count <= 1)
                {
                    WaterMarkTooltipCaptionList.Add(WaterMarkTextList[i]);
                }
                else
                {
                    count = 0;
                    for (int j = i; j >= 0; j--)
                    {
                        if (WaterMarkTextList[i] == WaterMarkTextList[j])
                        {
                            count++;
                        }
                    }
                    WaterMarkTooltipCaptionList.Add(WaterMarkTextList[i] + " " + count.ToString());
                }


            }

            foreach (Data data in colorSource)
            {
                String caption = data.Caption;
                // Each caption is parsed by the WPF ColorConverter and repacked as a 32-bit ARGB
                // value; "Red" gives A 255, R 255, G 0, B 0, which is 0xFFFF0000. A caption the
                // converter cannot parse throws and ends Init.
                System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(caption);
                WaterMarkColorList.Add((UInt32)Color.FromArgb(color.A, color.R, color.G, color.B).ToArgb());
            }

            foreach (Data data in rotationSource)
            {
                Single rotation = 0;
                // Captions that do not parse as a number are skipped, so a rotation index can
                // point to a different preset than the same index in the text list.
                if (Single.TryParse(data.Caption, out rotation))
                {
                    WaterMarkRotationList.Add(rotation);
                }
            }
        }
        /// <summary>
        /// 获取列表数目
        /// </summary>
        /// <returns></returns>
        public Int32 GetItemCount()
        {
            // The count comes from the text list only; the color and rotation lists may be
            // shorter, and their getters cover the gap.
            return WaterMarkTextList.Count;
        }

        /// <summary>
        /// 根据被点击的索引值返回相应的水印文字
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public String GetText(Int32 itemIndex)
        {
            // An index at or past the end falls back to the localized IDS_WATERMARK_ASAP string;
            // the tooltip getter below does the same.
            if(WaterMarkTextList.Count <= itemIndex)
            {
                return HwordApp.StringManager.GetString("IDS_WATERMARK_ASAP", false);
            }
            return WaterMarkTextList[itemIndex];
        }
        /// <summary>
        /// 根据被点击的索引值返回相应的水印工具提示文字
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public String GetTooltipCaption(Int32 itemIndex)
        {
            if (WaterMarkTooltipCaptionList.Count <= itemIndex)
            {
                return HwordApp.StringManager.GetString("IDS_WATERMARK_ASAP", false);
            }
            return WaterMarkTooltipCaptionList[itemIndex];
        }

        /// <summary>
        /// 根据被点击的索引值返回相应的水印颜色
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public UInt32 GetColor(Int32 itemIndex)
        {
            if (WaterMarkColorList.Count <= itemIndex)
            {
                return 0x808080;//默认灰色
            }
            return WaterMarkColorList[itemIndex];
        }
        /// <summary>
        /// 根据被点击的索引值返回相应的水印旋转角度
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public Single GetRotation(Int32 itemIndex)
        {
            if (WaterMarkRotationList.Count <= itemIndex)
            {
                // Past the end of the list, odd indexes get 315 and even ones 0, so index 5 gives
                // 315 and index 6 gives 0.
                if ((itemIndex % 2) != 0)
                    return 315;
                return 0;
            }
            return WaterMarkRotationList[itemIndex];
        }
    }
}
