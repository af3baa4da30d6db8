namespace QuareVel.JALROVEX.Model.PatientManagement
{
    /// <summary>
    /// Results are ranked in the order given in each comment. Incomplete results are handled
    /// differently depending on the rule chosen.
    /// </summary>
    public enum DeviceTestResultAggregationRule
    {
        BestResultPassReferIncomplete                  = 0, /* ResultType == Pass > Refer > Incomplete */
        BestResultPassIncompleteRefer                  = 1, /* ResultType == Pass > Incomplete > Refer */
        BestResultPassRefer                            = 2, /* ResultType == Pass > Refer */
        LastResult                                     = 3, /* IncompleteFirst ? First Non IncompleteResult : The last Result */
        LastResultIgnoreIncomplete                     = 4, /* First Non IncompleteResult */
    }
}
