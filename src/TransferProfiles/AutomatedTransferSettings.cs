/*
 * Holds the transfer direction of an automated profile, what happens to files after transfer from
 * each side, and a move folder for each side. The two delete-unique flags exist only on the class,
 * so code holding the interface can't see them.
 */
namespace TransferProfiles
{
    public interface IAutomatedTransferSettings
    {
        TransferRule TransferRule { get; set; }

        ActionAfterTransfer ActionAfterTransferFromLeft { get; set; }

        ActionAfterTransfer ActionAfterTransferFromRight { get; set; }

        string LeftMoveLocation { get; set; }

        string RightMoveLocation { get; set; }
    }

    public class AutomatedTransferSettings : IAutomatedTransferSettings
    {
        public TransferRule TransferRule { get; set; }

        public bool IsToDeleteUniqueFilesFromLeft { get; set; }

        public bool IsToDeleteUniqueFilesFromRight { get; set; }

        public ActionAfterTransfer ActionAfterTransferFromLeft { get; set; }

        public ActionAfterTransfer ActionAfterTransferFromRight { get; set; }

        public string LeftMoveLocation { get; set; }

        public string RightMoveLocation { get; set; }
    }
}
