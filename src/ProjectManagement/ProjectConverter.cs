namespace Bravenia.Logic.ProjectManagement
{
    /// <summary>
    /// Project data of the authoring application. The disc preview holds a reference to it but
    /// calls none of its members.
    /// </summary>
    public class ProjectConverter
    {
    }
}
