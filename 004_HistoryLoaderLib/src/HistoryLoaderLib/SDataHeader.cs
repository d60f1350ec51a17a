/*
 * Mutable struct holding an id, a transaction status, a content value and two integer sizes;
 * assigning it copies the whole value.
 */
namespace HistoryLoaderLib
{
    public struct SDataHeader
    {
        public int Id { get; set; }
        public TsEnums.TagTsTransactionStatus Status { get; set; }
        public TsEnums.TagTsContents Content { get; set; }
        public int DataSize { get; set; }
        public int VolumeSize { get; set; }
    }
}
