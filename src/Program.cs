namespace CardConverter
{
    class Program
    {
        /// <summary>
        /// Entry point; constructing CardInit performs the whole conversion.
        /// </summary>
        static void Main(string[] args)
        {
            new CardInit();
        }
    }
}
