namespace Calvovia.AspNetCore.ObjectViewModels
{
    /// <summary>
    /// Sada jeden minipohled.
    /// </summary>
    public class BundleDetail
    {
        /// <summary>
        /// Co s tím lze udělat, když máme práva nad tím minipohledem.
        /// </summary>
        public ObjectPermissionFlag Permission { get; set; }
        /// <summary>
        /// Jméno
        /// </summary>
        public string Name { get; set; } = "";
        /// <summary>
        /// Šířka
        /// </summary>
        public int Width { get; set; } = 1;
        /// <summary>
        /// Výška
        /// </summary>
        public int Height { get; set; } = 1;
    }
}
