namespace Assets._Scripts.All.Abstract.Interfaces
{
    /// <summary>
    /// An object that the pointer can select and release.
    /// </summary>
    public interface ISelectable
    {
        void Select();
        void UnSelect();
    }
}
