namespace DriveLtrRemover
{
    class Program
    {
        static void Main(string[] args)
        {
            // Arguments are ignored; one call performs the whole update.
            DriveLtrRemover.RemoveDriveLtr();
        }
    }
}
