// Stands in for the maker's wizard library: the wizard buttons a step shows.
namespace CEWizards
{
    public enum VB { NONE, NEXT }
}
