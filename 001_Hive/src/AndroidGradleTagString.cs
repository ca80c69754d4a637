/// <summary>
/// Marker strings for the dependencies and repositories spots in a Gradle template.
/// </summary>
public class AndroidGradleTagString
{
    public const string DEPENDENCIES = "**DEPENDENCIES**";
    public const string REPOSITORIES = "**REPOSITORIES**";
}
