namespace Plugins
{
}
