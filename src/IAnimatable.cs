/// <summary>
/// Lets callers read and set whether an object is in an animation.
/// </summary>
public interface IAnimatable {
	bool animating { get; set; }
}
