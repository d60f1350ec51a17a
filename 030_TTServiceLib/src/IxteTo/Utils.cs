namespace IxteTo
{
    static class Utils
    {
        /// <summary>Separates the tokens of a client ID: name, app key, ...</summary>
        public const string TTParamsDelimeterStr = "|";

        /// <summary>How much of a client ID the log shows, so the app key after it stays out of the log.</summary>
        public const int TTPublicKeyPartLength = 8;
    }
}
