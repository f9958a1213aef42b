namespace Privovia
{
    /// <summary>
    /// Marks a class as a view that the container can render. The platform views share no
    /// member, so it declares none.
    /// </summary>
    public interface IView
    {
    }
}
