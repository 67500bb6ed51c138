namespace Hsl.Actor.File
{
    //PDF변환 보안
    class PdfSecurityConfigDlgActor : HslDlgActor
    {
    }

}
