// Stand-in for the OnePF billing library's purchase inventory: it holds no purchase.
namespace OnePF
{
    public class Inventory
    {
    }
}
