// Stand-in for Vectrosity (line drawing library): only the namespace, which UIPopup names and does not use.
namespace Vectrosity
{
}
