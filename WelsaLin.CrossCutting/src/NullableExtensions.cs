namespace WelsaLin.CrossCutting
{
    public static class NullableExtensions
    {
        /// <summary>
        /// The value, or false when there is none.
        /// </summary>
        public static bool AsNotNullValue(this bool? value)
        {
            return value ?? false;
        }

        /// <summary>
        /// True only when there is a value and it is true.
        /// </summary>
        public static bool IsTrue(this bool? value)
        {
            return value == true;
        }
    }
}
