namespace GooglePlay
{
    /// <summary>
    /// Kinds of result that LogicGooglePlay hands to its listeners.
    /// </summary>
    public enum EGPCALLBACK_TYPE
    {
        /// <summary>
        /// The only kind sent; OnSDKResult's msg is then the sku.
        /// </summary>
        BUY_RESULT,
    }
}
