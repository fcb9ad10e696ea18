/*
 * Node of a doubly linked deque holding one value and both neighbour links; Clear drops all three.
 */
namespace VELBEVEX.Deque
{
    //双端队列单个节点数据
    internal class DequeNode<T>
    {
        //在双端队列中的下一个节点
        public DequeNode<T> next;

        //在双端队列中的上一个节点
        public DequeNode<T> last;

        //节点对象附属信息
        public T info;

        public void Clear()
        {
            next = null;
            last = null;
            info = default(T);
        }
    }
}
