/*
 * The spots of a Gradle template that AndroidGradleTagString marks.
 */
public enum AndroidGradleTagType
{
    DEPENDENCIES,
    REPOSITORIES
}
