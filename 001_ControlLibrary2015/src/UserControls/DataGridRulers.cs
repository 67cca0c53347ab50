namespace ControlLibrary2015.UserControls {
	/// <summary>
	/// Horizontal is 0, the default orientation.
	/// </summary>
	public enum RulerOrientation {
		Horizontal = 0,
		Vertical = 1
	}

	/// <summary>
	/// Pixel is 2; Centimeters, as 0, is the default.
	/// </summary>
	public enum RulerUnits {
		Centimeters = 0,
		Inch = 1,
		Pixel = 2
	}
}
