namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 주플러그인이 서브플러그인으로부터 자료를 받을 때, string 객체 정보를 제공해준다.
    /// </summary>
    public class TalretecAddinJsonObjectData : TalretecAddinJsonData
    {
        /// <summary>
        /// Payload is kept as a string, so structured objects travel as nested serialized text.
        /// </summary>
        public string Object { get; set; }
    }
}
