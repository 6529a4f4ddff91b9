/// <summary>
/// The end Transparency0_1 fades from: Zero fades in, One fades out.
/// </summary>
public enum Transparency
{
    Zero,
    One,
}
