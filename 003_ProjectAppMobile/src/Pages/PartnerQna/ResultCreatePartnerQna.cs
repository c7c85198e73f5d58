/*
 * Result type for creating a partner question; it adds no members and carries only what
 * DefaultResult defines.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.PartnerQna
{
    //=================================================================
    #region ■ ResultCreatePartnerQna ■
    // [설명]
    // ResultCreatePartnerQna 정보
    public class ResultCreatePartnerQna : DefaultResult
    {
        public ResultCreatePartnerQna()
        {
        }
    }
    #endregion
}
