// Stand-in for Microsoft.Identity.Client (MSAL): how an interactive sign-in may prompt the user.
namespace Microsoft.Identity.Client
{
    public readonly struct Prompt
    {
        private Prompt(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Sign in without asking the user anything.
        /// </summary>
        public static readonly Prompt NoPrompt = new Prompt("none");

        internal string Name { get; }
    }
}
