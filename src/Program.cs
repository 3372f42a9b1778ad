namespace IP_Utility { static class Program { static void Main() { } } }
