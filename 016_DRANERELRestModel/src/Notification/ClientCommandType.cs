/*
 * Client command kinds, numbered from zero.
 */
namespace DRANEREL.Rest.Model.Notification
{
    public enum ClientCommandType
    {
        NOOP,
        DeleteCalcCurveData,
        DeleteAllCurveData,
        DeleteSurveyData,
        /// <summary>
        /// No member takes 4. AdHoc is 6 and DeleteFaults is 9.
        /// </summary>
        DeleteOffset = 5,
        AdHoc,
        RefreshWell,
        DeleteCurve,
        DeleteFaults
    }


}
