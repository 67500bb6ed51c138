namespace Hword.Actor
{
}
