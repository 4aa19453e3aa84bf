// The Selmeto namespace the scripts import (`using Selmeto;`); none of its members is used.
namespace Selmeto
{
    static class SelmetoNamespace
    {
    }
}
