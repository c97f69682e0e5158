// Stands in for the DiskDetector package (DiskDetector.Models.DriveInfoExtended), which no
// registry serves: the drive description its detector returns on Windows.
namespace DiskDetector.Models
{
  public class DriveInfoExtended
  {
  }
}
