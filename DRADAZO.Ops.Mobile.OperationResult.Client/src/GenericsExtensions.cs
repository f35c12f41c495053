namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public static class GenericsExtensions
    {
        /// <summary>
        /// Encapsula en un "contenedor exitoso" el valor del llamador.
        /// </summary>
        /// <typeparam name="T">Tipo del valor retornado por el método invocado.</typeparam>
        /// <remarks>
        /// Este es el complemento de los métodos de instancia Success()
        /// </remarks>
        /// <example>
        /// // Invocación tradicional
        /// return OperationResult.Success(miObjeto);
        /// 
        /// // Forma más sencilla de organizar la invocación
        /// return MiMétodoQueMeDaMiObjeto().ToOperationResult();
        /// </example>
        public static OperationResult<T> ToOperationResult<T>(this T source)
        {
            // Wraps any value, including null or default, as a success; there is no null check, so
            // a null source still gives IsSuccess = true.
            return OperationResult<T>.Success(source);
        }

        /// <summary>
        /// Crea un resultado de operación de retorno exitoso, sin datos.
        /// </summary>
        /// <remarks>
        /// Este es el complemento del método estático Success&lt;T&gt;.
        /// </remarks>
        /// <example>
        /// GenericsExtensions.ToResult();
        /// </example>
        public static IResult ToResult()
        {
            // There is no untyped result, so a bool set to true carries the empty success; callers
            // see only IResult and should not depend on Result.
            return OperationResult<bool>.Success(true);
        }
    }
}
