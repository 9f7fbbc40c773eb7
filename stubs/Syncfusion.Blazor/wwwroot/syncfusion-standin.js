// Stand-in for the Syncfusion Blazor library, written from this project's calls.
const menus = new Map();
let listening = false;

// Registers (or, without a selector, removes) a context menu. A right-click opens the menu of the
// innermost element that matches a registered selector.
export function menu(key, selector, callback) {
    selector ? menus.set(key, [selector, callback]) : menus.delete(key);
    if (listening) return;
    listening = true;
    document.addEventListener('contextmenu', e => {
        for (let el = e.target; el instanceof Element; el = el.parentElement) {
            for (const [s, r] of menus.values()) {
                if (s[0] == '#' ? el.id == s.slice(1) : el.matches(s)) {
                    e.preventDefault();
                    r.invokeMethodAsync('Call', [e.clientX, e.clientY, window.innerHeight]);
                    return;
                }
            }
        }
    });
}

// Shows a dialog (modal) or a popover in the top layer. Escape is left to the component.
export function top(el, modal) {
    el.addEventListener('cancel', e => e.preventDefault());
    modal ? el.showModal() : el.showPopover();
}

// Drags the bars of one splitter; reports the two panes' pixel sizes when the mouse is released.
export function splitter(el, callback) {
    el.addEventListener('mousedown', e => {
        const bar = e.target;
        if (bar.parentElement != el || !bar.matches('.sfs-bar:not(.sfs-fixed)')) return;
        e.preventDefault();
        const a = bar.previousElementSibling, b = bar.nextElementSibling;
        const vertical = el.classList.contains('sfs-Vertical');
        const pos = vertical ? 'clientY' : 'clientX', size = vertical ? 'offsetHeight' : 'offsetWidth';
        const start = e[pos], a0 = a[size], b0 = b[size];
        const move = m => {
            const d = Math.max(-a0, Math.min(b0, m[pos] - start));
            a.style.flex = `0 1 ${a0 + d}px`;
            b.style.flex = `0 1 ${b0 - d}px`;
        };
        const up = () => {
            document.removeEventListener('mousemove', move);
            document.removeEventListener('mouseup', up);
            callback.invokeMethodAsync('Call', [+bar.dataset.i, a[size], b[size]]);
        };
        document.addEventListener('mousemove', move);
        document.addEventListener('mouseup', up);
    });
}
