/*
 * A scene whose template view creates an InitEditForm, parents it to the given container control
 * and shows it.
 */
using Obremex.LuckyDraw.Forms;
namespace Obremex.LuckyDraw
{
    public class InitScene : Scene
    {
        public InitScene()
        {
            Name = "初始化";
            Number = "Init";
        }

        public override void ShowTemplate(System.Windows.Forms.Control container)
        {
            new InitEditForm() { Parent = container }.Show();
        }
    }
}
