namespace NorraTro.Util
{
    /// <summary>
    /// Carries one item, e.g. a read result to a panel's OnComplete.
    /// </summary>
    public class Wrapper<T>
    {
        public T Data { get; set; }
    }
}
