// Stand-in for the configuration library's interface (Sellerix.Configuration): only what this area uses.
namespace Sellerix.Configuration.Interfaces
{
    public interface IConfigurationModel
    {
        string SectionName { get; }
    }
}
