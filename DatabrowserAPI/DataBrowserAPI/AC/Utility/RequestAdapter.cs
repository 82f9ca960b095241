namespace DataBrowserAPI.AC.Utility
{
    // Turns ids as the REST paths write them into the ids the endpoint uses.
    public static class RequestAdapter
    {
        // "AGENCY,ID,VERSION" (the URI form) becomes "AGENCY+ID+VERSION"; other ids stay as they are.
        public static string ConvertDataflowUriToDataflowId(this string dataflowUri)
        {
            return dataflowUri?.Replace(',', '+');
        }
    }
}
