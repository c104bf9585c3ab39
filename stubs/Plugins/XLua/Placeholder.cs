namespace XLua
{
}
