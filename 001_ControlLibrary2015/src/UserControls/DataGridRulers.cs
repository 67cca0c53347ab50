namespace ControlLibrary2015.UserControls {
	/// <summary>
	/// Horizontal is 0, the default orientation.
	/// </summary>
	public enum RulerOrientation {
		Horizontal = 0,
		Vertical = 1
	}

	/// <summary>
	/// Centimeters is 0; a Ruler starts in Pixel (2), as its menu shows.
	/// </summary>
	public enum RulerUnits {
		Centimeters = 0,
		Inch = 1,
		Pixel = 2
	}
}
