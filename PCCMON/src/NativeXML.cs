namespace PCCMON
{
}
