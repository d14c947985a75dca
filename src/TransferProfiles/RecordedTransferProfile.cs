namespace TransferProfiles
{
    /// <summary>
    /// A recorded transfer: the 5.x importer makes one of a profile of no known type, and leaves it out.
    /// </summary>
    public class RecordedTransferProfile : TransferProfile
    {
        public RecordedTransferProfile()
            : base(string.Empty, null, null)
        {
        }
    }
}
