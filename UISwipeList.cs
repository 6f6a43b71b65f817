/*
 * Turns the data array into a horizontally scrolling strip inside a clipped view area, reusing a
 * fixed pool of prototype containers instead of one per item. fromJSON builds the pool on a pane
 * and registers drag, swipe, fling, click and mouse-up handlers on a swipe area. Those handlers
 * move the pane or set flags. update then works out which page is showing and recycles slots from
 * one end of the pool to the other, and draw fills each slot through the callback. Data and
 * callback must be set before draw, and fromJSON must run before any other member.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class UISwipeList : UIContainer
{
    private UnityScript.Lang.Array m_data;
    private Boo.Lang.ICallable m_callback;
    private UISwipeArea m_swipeArea;
    private UIViewArea m_viewArea;
    private UIContainer m_pane;

    private float m_originalX;
    /// <summary>
    /// Pool slots in screen order, left to right, holding one set of m_drawPoints.length containers
    /// per page step; the shift methods rotate this array so its first entry stays the leftmost
    /// slot.
    /// </summary>
    private UnityScript.Lang.Array m_hitTargets;
    /// <summary>
    /// Maps each slot container to the data index it was last drawn with (even when that index is
    /// out of range and the slot is hidden); getIndex reads it back.
    /// </summary>
    private Hashtable m_dataMap;
    /// <summary>
    /// After fromJSON this is the full width of one page step, not just the gap from JSON.
    /// </summary>
    private float m_separation;
    private bool m_centering;
    private Hashtable m_prototype;
    private UnityScript.Lang.Array m_drawPoints;
    private bool m_moveOne;
    private int m_currIndex;

    [NonSerialized]
    private static String DELIMITER = ".";
    [NonSerialized]
    private static String DELIMITER2 = ",";
    [NonSerialized]
    private static int PADDING = 4;

    private int m_currSet;

    private int m_numElements;
    private int m_remainder;

    private int m_deltaX = 0;
    /// <summary>
    /// Page number of the set held by the first pool slot; shiftRight raises it, and callers of
    /// shiftLeft lower it themselves.
    /// </summary>
    private int m_drawSet = 0;
    private bool m_canSlide = false;
    private bool m_isClicked = false;
    private bool m_isMoveUped =false;
    private float m_moveDis;
    private int m_moveSpeed = 5;
    private bool m_canMoveLeft = true;
    private bool m_canMoveRight = false;
    private bool m_startMove = false;

    public UISwipeList() : base(true)
    {
        m_dataMap = new Hashtable();
    }

    /// <summary>
    /// Adapts a .NET delegate to the Boo callable interface the swipe area expects, passing the
    /// argument array straight to DynamicInvoke.
    /// </summary>
    private sealed class SwipeCallback : Boo.Lang.ICallable
    {
        private readonly Delegate m_target;

        public SwipeCallback(Delegate p_target)
        {
            m_target = p_target;
        }

        public object Call(object[] p_args)
        {
            return m_target.DynamicInvoke(p_args);
        }
    }

    public override void fromJSON(Hashtable p_obj, bool p_isChild)
    {
        Hashtable swipeAreaObj = p_obj["swipeArea"] as Hashtable;
        Hashtable viewAreaObj  = p_obj["viewArea"] as Hashtable;

        // A parent's preservePos, when there is a parent, overrides the JSON value.
        if (null != p_obj["preservePos"])
            m_preservePosition = Boolean.Parse(p_obj["preservePos"].ToString());

        if (null != m_parent)
            m_preservePosition = m_parent.preservePos;

        if (null != p_obj["moveOne"])
            m_moveOne = Boolean.Parse(p_obj["moveOne"].ToString());

        m_viewArea = new UIViewArea();
        m_viewArea.fromJSON(viewAreaObj, true);

        m_pane = new UIContainer(true);
        m_pane.preservePos = m_preservePosition;
        m_viewArea.addElement(m_pane);
        // Both offsets are stored so every later page position is measured from m_originalX.
        m_pane.x = -(m_viewArea.x + UIElement.s_fixedX / UIElement.s_screenXFactor);
        m_pane.y = -m_viewArea.y;
        m_originalX = m_pane.x;

        base.addElement(m_viewArea);

        m_prototype = p_obj["prototype"] as Hashtable;
        m_separation = UnityScript.Lang.UnityBuiltins.parseFloat(p_obj["separation"].ToString());

        if (null != p_obj["centering"])
            m_centering = Boolean.Parse(p_obj["centering"].ToString());

        float maxDrawX = 0;
        UnityScript.Lang.Array drawPoints = (UnityScript.Lang.Array)(p_obj["drawPoints"] as ArrayList).ToArray();

        m_drawPoints = new UnityScript.Lang.Array();

        Hashtable drawPointObj;
        UnityEngine.Vector2 drawPoint;
        for (int i = 0; i < drawPoints.length; i++)
        {
            drawPoint = new UnityEngine.Vector2();
            drawPointObj = drawPoints[i] as Hashtable;
            drawPoint.x = UnityScript.Lang.UnityBuiltins.parseFloat(drawPointObj["x"].ToString());
            drawPoint.y = UnityScript.Lang.UnityBuiltins.parseFloat(drawPointObj["y"].ToString());
            m_drawPoints.push(drawPoint);
            maxDrawX = UnityEngine.Mathf.Max(maxDrawX, drawPoint.x);
        }

        // Page step = prototype width + JSON separation + widest draw-point x; e.g. 100 + 10 + 20
        // = 130.
        m_separation = UnityScript.Lang.UnityBuiltins.parseFloat(m_prototype["width"].ToString()) + m_separation + maxDrawX;

        // With view width 400 and step 130: 400 % 130 = 10, fraction about 0.077, so m_remainder
        // rounds to 0 and m_numElements is floor(3.07) = 3, not bumped because the fraction is not
        // above 0.5.
        float innerFraction = m_viewArea.width % m_separation / m_separation;
        m_remainder = (int)UnityEngine.Mathf.Round(innerFraction);
        m_numElements = (int)UnityEngine.Mathf.Floor(m_viewArea.width / m_separation);
        if (innerFraction > 0.5f) m_numElements++;

        m_hitTargets = new UnityScript.Lang.Array();

        // Builds (m_numElements + PADDING) × draw-point-count slots, e.g. (3 + 4) × 2 = 14, each
        // placed at its draw point plus i page steps.
        for (int i = 0; i < m_numElements + PADDING; i++)
        {
            for (int j = 0; j < m_drawPoints.length; j++)
            {
                UnityEngine.Vector2 dp = (UnityEngine.Vector2)m_drawPoints[j];
                UIContainer ui = UIContainer.createUI(m_prototype, true, true);
                ui.x = dp.x + m_separation * i;
                ui.y = dp.y;

                // Appends ".set,point" to every name in the slot's tree; the private draw later
                // reads those digits back from the name.
                this.renameChildren(ui, i, j);

                m_hitTargets.push(ui);
                m_pane.addElement(ui);
            }
        }

        m_swipeArea = new UISwipeArea();
        m_swipeArea.fromJSON(swipeAreaObj, true);

        m_swipeArea.addDragCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.drag)));
        m_swipeArea.addSwipeCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.swipe)));
        // Free-scroll mode follows the finger, flings and snaps back; moveOne mode only records
        // click and release and lets update step the pane.
        if (!m_moveOne)
        {
            m_swipeArea.addFailCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.bounceBack)));
            m_swipeArea.addFlingCallback(new SwipeCallback(new Action<float>(this.fling)));
        }

        if (m_moveOne)
        {
            m_swipeArea.addClickCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.click)));
            m_swipeArea.addMouseUpCallback(new SwipeCallback(new Action(this.mouseUp)));
        }
        base.addElement(m_swipeArea);

        base.fromJSON(p_obj, false);

        // Reset here because base.fromJSON may have positioned the view area and the strip starts
        // at page 0.
        m_viewArea.zeroCoords();
        m_drawSet = 0;
        m_currSet = 0;
    }

    private void click(UnityEngine.Vector2 p_pos)
    {
        m_isClicked = true;
    }

    private void mouseUp()
    {
        m_isMoveUped = true;
    }

    public override void update()
    {
        base.update();
        if (m_data == null) return;

        // Pages scrolled = distance the pane moved left of its origin ÷ step; e.g. 260 ÷ 130 = 2.
        double numPages = (-m_pane.x + m_originalX) / m_separation;
        int floor = (int)UnityEngine.Mathf.Floor((float)numPages);
        int ceil = (int)UnityEngine.Mathf.Ceil((float)numPages);
        // Highest first-set page; e.g. 20 items, 2 draw points, 3 visible: 20/2 − 2 = 8, then 7
        // because 20 divides evenly.
        int lastIndex = m_data.length / m_drawPoints.length - (m_numElements - 1);

        int rem = m_data.length % m_drawPoints.length;
        if (rem == 0) lastIndex--;

        int startSet = UnityEngine.Mathf.Min(UnityEngine.Mathf.Max((int)numPages, 0), lastIndex);

        // Recycling happens only while the pool's first set differs from the clamped page, at most
        // one shift per update.
        if (m_drawSet != startSet)
        {
            bool mvLeft = m_deltaX < 0;
            UIContainer hitTarget = null;
            UnityEngine.Vector2 drawPoint = new UnityEngine.Vector2();

            UIContainer lastUI = m_hitTargets[m_hitTargets.length - 1] as UIContainer;
            UIContainer firstUI = m_hitTargets[0] as UIContainer;
            if (mvLeft)
            {
                // Moving left: once the first slot is wholly past the view's left edge its set is
                // moved to the right end.
                if (firstUI.rect.x <= -firstUI.rect.width && m_drawSet < lastIndex)
                    shiftRight();
            }
            else
            {
                float viewEdge = m_viewArea.rect.x + m_viewArea.rect.width;
                // Moving right: once the last slot starts past the view's right edge a set is
                // moved back to the front and m_drawSet drops, since shiftLeft does not lower it.
                if (lastUI.rect.x > viewEdge && m_drawSet > 0)
                {
                    shiftLeft();
                    m_drawSet--;
                }
            }

            m_currSet = floor;
        }
        // moveOne stepping: after a click and a release, input callbacks are removed and the pane
        // moves one increment per update toward the last drag's sign, e.g. width 100 ÷ speed 5 =
        // 20 units, accumulating into m_moveDis until resetMoveOne clears the flags.
        if (m_isClicked && m_isMoveUped) {
            m_swipeArea.removeCallback();
            float distance = UnityScript.Lang.UnityBuiltins.parseFloat(this.m_prototype["width"].ToString());
            float onceMoveT = distance / m_moveSpeed;

            if (m_deltaX < 0 && m_canMoveLeft)
            {
                m_startMove = true;
                m_pane.x = m_pane.x - onceMoveT;
            }
            else if (m_deltaX > 0 && m_canMoveRight)
            {
                m_startMove = true;
                m_pane.x = m_pane.x + onceMoveT;
            }
            m_moveDis = m_moveDis + onceMoveT;
        }
    }

    /// <summary>
    /// Ends a moveOne step: clears the flags and distance and re-registers the callbacks update
    /// removed, in the same mode split as fromJSON.
    /// </summary>
    public virtual void resetMoveOne() {
        m_deltaX = 0;
        m_moveDis = 0;
        m_isClicked = false;
        m_isMoveUped = false;
        m_swipeArea.addDragCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.drag)));
        m_swipeArea.addSwipeCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.swipe)));
        if (!m_moveOne)
        {
            m_swipeArea.addFlingCallback(new SwipeCallback(new Action<float>(this.fling)));
            m_swipeArea.addFailCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.bounceBack)));
        }
        if (m_moveOne)
        {
            m_swipeArea.addClickCallback(new SwipeCallback(new Action<UnityEngine.Vector2>(this.click)));
            m_swipeArea.addMouseUpCallback(new SwipeCallback(new Action(this.mouseUp)));
        }
    }

    public virtual bool canMove() {
        return m_isClicked && m_isMoveUped;
    }

    public virtual bool canSwitchLight() {
        return (m_isClicked && m_isMoveUped) && (m_deltaX != 0);
    }

    public virtual MoveDirection moveDirection () {
        if (m_isClicked && m_isMoveUped)
        {
            UnityEngine.Debug.Log("m_deltaX:"+m_deltaX);
            // A positive drag delta maps to Left, negative to Right, zero to Stop.
            return m_deltaX > 0 ? MoveDirection.Left : (m_deltaX < 0 ? MoveDirection.Right : MoveDirection.Stop);
        }
        return MoveDirection.Stop;
    }

    /// <summary>
    /// Moves the first set of slots to the end, placing each one page step past the last slot's set
    /// origin and refilling it with the next data beyond the pool.
    /// </summary>
    public virtual void shiftRight()
    {
        UIContainer lastUI = m_hitTargets[m_hitTargets.length - 1] as UIContainer;
        UIContainer firstUI = m_hitTargets[0] as UIContainer;

        UIContainer shiftUI = null;
        UnityEngine.Vector2 drawPoint = new UnityEngine.Vector2();

        for (int i = 0; i < m_drawPoints.length; i++)
        {
            drawPoint = (UnityEngine.Vector2)m_drawPoints[i];
            shiftUI = m_hitTargets.shift() as UIContainer;

            shiftUI.x = lastUI.x - ((UnityEngine.Vector2)m_drawPoints[m_drawPoints.length - 1]).x + m_separation + drawPoint.x;
            this.draw(shiftUI, i, 1);
            m_hitTargets.push(shiftUI);
        }
        m_drawSet++;
    }

    /// <summary>
    /// Mirror of shiftRight: moves the last set to the front one page step before the first slot's
    /// set and fills it with the preceding page's data, taking m_drawSet before the caller
    /// decrements it.
    /// </summary>
    public virtual void shiftLeft()
    {
        UIContainer lastUI = m_hitTargets[m_hitTargets.length - 1] as UIContainer;
        UIContainer firstUI = m_hitTargets[0] as UIContainer;
        UIContainer shiftUI = null;
        UnityEngine.Vector2 drawPoint = new UnityEngine.Vector2();

        for (int i = m_drawPoints.length - 1; i >= 0; i--)
        {
            drawPoint = (UnityEngine.Vector2)m_drawPoints[i];
            shiftUI = m_hitTargets.pop() as UIContainer;

            shiftUI.x = firstUI.x - ((UnityEngine.Vector2)m_drawPoints[0]).x - m_separation + drawPoint.x;
            this.draw(shiftUI, i, -1);
            m_hitTargets.unshift(shiftUI);
        }
    }

    public override void render()
    {
        base.render();
    }

    /// <summary>
    /// Returns the pane to its origin and walks the pool back until its first set is page 0.
    /// </summary>
    public virtual void reset()
    {
        m_pane.x = m_originalX;

        while (m_drawSet > 0)
        {
            this.shiftLeft();
            m_drawSet--;
        }
    }

    public virtual void draw()
    {
        this.draw(0);
    }

    /// <summary>
    /// Fills every slot from data index p_index onward: slot i,j gets p_index + i × points + j,
    /// e.g. with 2 points slot 1,1 gets p_index + 3. Slots past the data end are hidden. Nothing
    /// happens until both data and callback are set.
    /// </summary>
    public virtual void draw(int p_index)
    {
        if (null == m_data) return;
        if (null == m_callback) return;

        for (int i = 0; i < m_numElements + PADDING; i++)
        {
            for (int j = 0; j < m_drawPoints.length; j++)
            {
                int index = (p_index + i * m_drawPoints.length + j);
                int targetIndex = i * m_drawPoints.length + j;
                UIContainer target = null;
                if (targetIndex >= 0 && targetIndex < m_hitTargets.length)
                    target = m_hitTargets[targetIndex] as UIContainer;

                if ((index < m_data.length && index >= 0) && target != null)
                {
                    target.visible = true;
                    m_dataMap[target] = index;
                    m_callback.Call(new object[] { m_data[index], i, j });
                }
                else
                {
                    if (target != null)
                    {
                        target.visible = false;
                        m_dataMap[target] = index;
                    }
                }

                target = null;
            }
        }
    }

    /// <summary>
    /// Shifts left once per pool set, lowering m_drawSet each time, then shifts right the same
    /// number of times. Each shiftRight raises m_drawSet by one, so it ends where it started, and
    /// every slot has been redrawn from current data.
    /// </summary>
    public virtual void redraw()
    {
        for (int i = 0; i < m_numElements + PADDING; i++)
        {
            shiftLeft();
            m_drawSet--;
        }

        for (int i = 0; i < m_numElements + PADDING; i++)
        {
            shiftRight();
        }
    }

    private void draw(UIContainer p_container, int p_drawPoint, int p_direction)
    {
        int index = 0;
        if (p_direction == 1)
        {
            // Called mid-shift, after the slot was removed and before it is pushed back, so the
            // length is one short and the +1 restores it. With 14 slots, 2 points, m_drawSet 0 and
            // point 0: 0 + 13 + 0 + 1 = 14, the first item beyond the pool.
            index = m_drawSet * m_drawPoints.length + m_hitTargets.length
                + p_drawPoint + 1;
        }
        else if (p_direction == -1)
        {
            // The set just before the current first set, e.g. m_drawSet 2, 2 points, point 1 →
            // index 3.
            index = (m_drawSet - 1) * m_drawPoints.length + p_drawPoint;
        }

        String name = p_container.name;
        // Reads single characters from the ".set,point" suffix written by renameChildren: the
        // third-from-last as row and the last as column.
        int row = UnityScript.Lang.UnityBuiltins.parseInt(name.Substring(name.Length - 3, 1));
        int column = UnityScript.Lang.UnityBuiltins.parseInt(name.Substring(name.Length - 1));

        if ((index < m_data.length && index >= 0))
        {
            p_container.visible = true;
            m_callback.Call(new object[] { m_data[index], row, column });
        }
        else
        {
            p_container.visible = false;
        }

        m_dataMap[p_container] = index;
    }

    /// <summary>
    /// Only works for containers that have been drawn at least once; others have no map entry to
    /// parse.
    /// </summary>
    public virtual int getIndex(UIContainer p_container)
    {
        return UnityScript.Lang.UnityBuiltins.parseInt(m_dataMap[p_container].ToString());
    }

    public override void dispose()
    {
        dispose(false);
    }

    public override void dispose(bool p_deep)
    {
        m_data = null;
        m_callback = null;

        if (null != m_swipeArea)
        {
            m_swipeArea.dispose(p_deep);
            m_swipeArea = null;
        }

        if (null != m_viewArea)
        {
            m_viewArea.dispose(p_deep);
            m_viewArea = null;
        }

        m_drawPoints = null;
        m_prototype = null;

        base.dispose(p_deep);
    }

    private void swipe(UnityEngine.Vector2 p_delta)
    {
    }

    private void drag(UnityEngine.Vector2 p_delta)
    {
        // The drag is scaled to element units; the integer-truncated value feeds direction checks,
        // so drags under one unit count as zero.
        var delta = p_delta.x / UIElement.XFactor;
        if(!m_moveOne)
            m_pane.x = m_pane.x + delta;

        m_deltaX = (int)delta;
        m_canSlide = true;
    }

    private void bounceBack(UnityEngine.Vector2 p_delta)
    {
        bounceBack();
    }

    private void bounceBack()
    {
        // Snaps only when the pane sits past either end and a drag has happened since the last
        // snap. isOverEdges has already updated m_currSet as a side effect.
        if (isOverEdges() && m_canSlide)
        {
            int destSet = m_currSet;
            if (m_currSet < 0 && m_data.length < m_numElements) destSet = 0;
            m_canSlide = false;
            // Tweens the pane's x over 0.5 seconds to the origin of the chosen page.
            m_pane.tweenTo(0.5f, 0, new UnityScript.Lang.Array(new Hashtable[] { new Hashtable() { { "target", TargetVar.X }, { "value", -destSet * m_separation + m_originalX } } }), null, 2);
        }
    }

    private void fling(float p_velocity)
    {
        if (m_canSlide && !m_moveOne)
            m_pane.x = m_pane.x + p_velocity / UIElement.XFactor;

        bounceBack();
    }

    private bool isOverEdges()
    {
        double numPages = (-m_pane.x + m_originalX) / m_separation;
        int floor = (int)UnityEngine.Mathf.Floor((float)numPages);
        int ceil = (int)UnityEngine.Mathf.Ceil((float)numPages);

        // Last page for edge checks. It also subtracts the view remainder, so it can sit one above
        // update's limit when the view rounds up.
        int lastIndex = ((int)UnityEngine.Mathf.Ceil((float)(m_data.length / m_drawPoints.length))) - (numElements - 1 - m_remainder);
        int rem = m_data.length % m_drawPoints.length;
        if (rem == 0) lastIndex--;

        bool result = false;
        if (floor < 0)
        {
            m_currSet = 0;
            result = true;
        }
        else if (ceil > lastIndex)
        {
            m_currSet = lastIndex;
            result = true;
        }
        else
        {
            // Inside the range m_currSet is also set. E.g. 2.7 pages: 0.7 > 0.5 picks floor 2,
            // while 2.3 picks ceil 3.
            m_currSet = (numPages - floor > 0.5) ? floor : ceil;
        }
        return result;
    }

    private void renameChildren(UIContainer p_object, int p_set, int p_point)
    {

        String name = p_object.name;
        p_object.name = name + DELIMITER + p_set + DELIMITER2 + p_point;

        for (int i = 0; i < p_object.numChildren; i++)
        {
            UIContainer child = p_object.getChildAt(i);
            this.renameChildren(child, p_set, p_point);
        }
    }

    /// <summary>
    /// Returns null instead of throwing when no data is set or the index is out of range.
    /// </summary>
    public virtual object getDataByIndex(int p_index)
    {
        if (null == m_data || p_index < 0 || p_index >= m_data.length)
            return null;

        return m_data[p_index];
    }

    public virtual int drawSet
    {
        get
        {
            return m_drawSet;
        }

        set
        {
            m_drawSet = value;
        }
    }

    public virtual int currSet
    {
        get
        {
            return m_currSet;
        }
    }

    public virtual int numHitTargets
    {
        get
        {
            // Count of page sets in the pool, not the number of slot containers.
            return m_numElements + PADDING;
        }
    }

    public virtual int numElements
    {
        get
        {
            return m_numElements;
        }
    }

    public virtual int numItems
    {
        get
        {
            return m_drawPoints.length;
        }
    }

    public virtual UnityScript.Lang.Array data
    {
        get
        {
            return m_data;
        }
        set
        {
            m_data = value;
        }
    }

    public virtual object callback
    {
        set
        {
            // Accepts either a Boo callable or anything the Boo runtime can coerce to one, such as
            // a delegate.
            m_callback = value is Boo.Lang.ICallable
                ? (Boo.Lang.ICallable)value
                : (Boo.Lang.ICallable)RuntimeServices.Coerce(value, typeof(Boo.Lang.ICallable));
        }
    }

    /// <summary>
    /// Total distance stepped in moveOne mode since the last resetMoveOne, for callers deciding
    /// when a step is complete.
    /// </summary>
    public virtual float moveDis {
        get {
            return m_moveDis;
        }
    }

    public virtual Hashtable prototype {
        get {
            return m_prototype;
        }
    }

    public virtual bool canMoveLeft {
        get {
            return m_canMoveLeft;
        }
        set {
            m_canMoveLeft = value;
        }
    }

    public virtual bool canMoveRight {
        get {
            return m_canMoveRight;
        }
        set {
            m_canMoveRight = value;
        }
    }

    /// <summary>
    /// Raised by update when a moveOne step begins. It is never cleared in this class, so callers
    /// reset it.
    /// </summary>
    public virtual bool startMove {
        get {
            return m_startMove;
        }
        set {
            m_startMove = value;
        }
    }
}
