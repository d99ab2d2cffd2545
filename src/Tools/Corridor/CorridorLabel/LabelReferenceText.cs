/*
 * A static-text component that differs from LabelStaticText only in its type tag and default
 * contents. Copying goes through a copy constructor that leaves every carried-over setting to the
 * base, and serialization uses the base behaviour.
 */
using Autodesk.AutoCAD.Geometry;
using static BelriRio.Tools.Corridor.CorridorLabel.Common;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// <summary>
    /// 參考文字元件，用於公路標籤輸出結果的第一行紀錄相關數值，類比 Reference Text for Section
    /// </summary>
    public class LabelReferenceText : LabelStaticText
    {
        //實際上就繼承修改了選項資料，類別建構子設定預設內容即可

        public LabelReferenceText(string compName)
            :base(compName)
        {
            //填入基本型別資訊
            m_ctType = ComponentType.ReferenceText;

            // This runs after base(compName), so this value replaces any default text the base
            // set.
            this.Contents = Properties.Resources.NameReferenceTextStation;
        }

        //複製建構子
        public LabelReferenceText(LabelReferenceText old)
            :base(old)
        {
        }

        #region  實作複製方法
        public override LabelComponent Copy()
        {
            return new LabelReferenceText(this);
        } 
        #endregion

        #region  實作序列化方法
        public override void Serialize()
        {
            base.Serialize();
        } 
        #endregion
    }
}
