/*
 * Joins the model's In and Out interfaces; the In side declares nothing.
 */
namespace Container.Models.Interfaces
{
	public interface IAddDropboxBackupDestinationModelIn
	{
	}

	public interface IAddDropboxBackupDestinationModel : IAddDropboxBackupDestinationModelIn, IAddDropboxBackupDestinationModelOut
	{
	}
}
