/// <summary>
/// Picks a thumbnail (0) or full-size photo (1) capture.
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}
