using Hsl.Actor.Insert;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 그림 삽입 대화상자 불러오기
    class DiagramInsertPictureDlgActor : InsertPictureDlgActor
    {
    }
}
