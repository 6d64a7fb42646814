namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// An item of a tree that tells its own indentation.
    /// </summary>
    public interface ICustomIndentation
    {
        double GetIndentation();
    }
}
