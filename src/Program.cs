namespace CardConverter
{
    class Program
    {
        static void Main(string[] args)
        {
            CardInit CardInitializer = new CardInit();
        }
    }
}
