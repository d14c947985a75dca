/*
 * Holds a profile's numeric id, name and profile type as plain settable properties.
 */
namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	/// <summary>
	/// * domain class
	/// </summary>
	public class GeneralProfileDetails
	{
		public int ProfileId { get; set; }
		 public string Name { get; set; }
		public ProfileType ProfileType { get; set; }
	}
}
