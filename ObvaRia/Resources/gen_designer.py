#!/usr/bin/env python3
"""Generate <project>/Resources/Resource.Designer.cs (class <ns>.Resource, app-designer form).

Usage: gen_designer.py [PROJECT_DIR] [--namespace NS] [--check]
  PROJECT_DIR  default the project this script sits in (must hold Resources/ and the C# code)
  --namespace  default ObvaRia
  --check      write nothing; exit 1 if the designer on disk differs from what would be generated

Entries come from the resource files (layout/*, menu/*, anim/*, drawable*/*, values/*.xml, every @+id/)
plus every Resource.<Kind>.<name> the project's C# outside bin/ and obj/ uses (Android.Resource.* excluded, comments and
strings skipped), so drawables/animations without a file still get an id. Kinds are numbered 0x7fTT0000
with TT = 1 + the kind's place in the sorted list of kinds; names are sorted ordinally within a kind.
"""
import os
import re
import sys
import xml.etree.ElementTree as ET

KINDS = {"Animation", "Animator", "Array", "Attribute", "Boolean", "Color", "Dimension", "Drawable", "Font", "Id",
         "Integer", "Interpolator", "Layout", "Menu", "Mipmap", "Plurals", "Raw", "String", "Style", "Styleable",
         "Transition", "Xml"}
ALWAYS = ["Animation", "Array", "Attribute", "Color", "Drawable", "Id", "Layout", "Menu", "String"]
FOLDERS = {"layout": "Layout", "menu": "Menu", "anim": "Animation", "animator": "Animator", "drawable": "Drawable",
           "mipmap": "Mipmap", "raw": "Raw", "xml": "Xml", "color": "Color", "font": "Font"}
VALUES = {"string": "String", "string-array": "Array", "integer-array": "Array", "array": "Array", "color": "Color",
          "dimen": "Dimension", "bool": "Boolean", "integer": "Integer", "style": "Style", "plurals": "Plurals",
          "attr": "Attribute"}
NEW_ID = re.compile(r"@\+id/([^\s\"'<>/]+)")
REF = re.compile(r"\bResource\.(\w+)\.(\w+)")


def strip_cs(text):
    """Blank out comments and string/char literals, keeping code."""
    out, i, n = [], 0, len(text)
    while i < n:
        c = text[i]
        if text.startswith("//", i):
            j = text.find("\n", i)
            i = n if j < 0 else j
        elif text.startswith("/*", i):
            j = text.find("*/", i + 2)
            i = n if j < 0 else j + 2
            out.append(" ")
        elif c == '"' or (c in "@$" and text.startswith('"', i + 1)) or text.startswith(('$@"', '@$"'), i):
            verbatim = "@" in text[i:text.find('"', i)]
            i = text.find('"', i) + 1
            while i < n:
                if verbatim and text.startswith('""', i):
                    i += 2
                elif not verbatim and text[i] == "\\":
                    i += 2
                elif text[i] == '"':
                    i += 1
                    break
                else:
                    i += 1
            out.append('""')
        elif c == "'":
            j = i + 1
            while j < n and text[j] != "'":
                j += 2 if text[j] == "\\" else 1
            i = j + 1
            out.append("' '")
        else:
            out.append(c)
            i += 1
    return "".join(out)


def collect(project):
    res = {k: set() for k in ALWAYS}
    rdir = os.path.join(project, "Resources")
    for folder in sorted(os.listdir(rdir)) if os.path.isdir(rdir) else []:
        path = os.path.join(rdir, folder)
        if not os.path.isdir(path):
            continue
        base = folder.split("-")[0]
        for f in sorted(os.listdir(path)):
            fp = os.path.join(path, f)
            stem = f.split(".")[0]
            if base == "values":
                if not f.endswith(".xml"):
                    continue
                for el in ET.parse(fp).getroot():
                    kind = VALUES.get(el.tag)
                    if kind and el.get("name"):
                        res.setdefault(kind, set()).add(el.get("name"))
            elif base in FOLDERS:
                res.setdefault(FOLDERS[base], set()).add(stem)
            if f.endswith((".xml", ".axml")):
                with open(fp, encoding="utf-8") as fh:
                    res["Id"].update(NEW_ID.findall(fh.read()))
    for dp, dn, fn in os.walk(project):
        dn[:] = sorted(d for d in dn if d not in ("bin", "obj"))
        for f in sorted(fn):
            if not f.endswith(".cs"):
                continue
            with open(os.path.join(dp, f), encoding="utf-8-sig") as fh:
                code = strip_cs(fh.read())
            for m in REF.finditer(code):
                before = code[max(0, m.start() - 64):m.start()].rstrip()
                if before.endswith("Android."):
                    continue  # Android.Resource.*: the platform's
                if m.group(1) in KINDS:
                    res.setdefault(m.group(1), set()).add(m.group(2))
    return res


def render(ns, res):
    L = ["#pragma warning disable 1591", "", "namespace " + ns, "{",
         '\t[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]',
         "\tpublic partial class Resource", "\t{", "\t\tstatic Resource()", "\t\t{",
         "\t\t\tglobal::Android.Runtime.ResourceIdManager.UpdateIdValues();", "\t\t}", "",
         "\t\tpublic Resource() { }"]
    for t, kind in enumerate(sorted(res), start=1):
        L += ["", "\t\tpublic partial class " + kind, "\t\t{"]
        for i, name in enumerate(sorted(res[kind])):
            v = 0x7F000000 | (t << 16) | i
            L += ["", "\t\t\t// aapt resource value: 0x%08X" % v, "\t\t\tpublic const int %s = %d;" % (name, v)]
        L += ["", "\t\t\tstatic %s()" % kind, "\t\t\t{", "\t\t\t\tglobal::Android.Runtime.ResourceIdManager.UpdateIdValues();",
              "\t\t\t}", "", "\t\t\tprivate %s()" % kind, "\t\t\t{", "\t\t\t}", "\t\t}"]
    L += ["\t}", "}", "#pragma warning restore 1591", ""]
    return "\n".join(L)


def main(argv):
    project, ns, check = os.path.dirname(os.path.dirname(os.path.abspath(__file__))), "ObvaRia", False
    args = list(argv)
    while args:
        a = args.pop(0)
        if a == "--namespace":
            ns = args.pop(0)
        elif a == "--check":
            check = True
        elif a in ("-h", "--help"):
            print(__doc__)
            return 0
        else:
            project = a
    res = collect(project)
    text = render(ns, res)
    out = os.path.join(project, "Resources", "Resource.Designer.cs")
    if check:
        old = open(out, encoding="utf-8-sig", newline="").read() if os.path.exists(out) else None
        print("up to date" if old == text else "differs: " + out)
        return 0 if old == text else 1
    os.makedirs(os.path.dirname(out), exist_ok=True)
    with open(out, "w", encoding="utf-8", newline="") as fh:
        fh.write(text)
    print("wrote %s: %s" % (out, ", ".join("%s %d" % (k, len(v)) for k, v in sorted(res.items()))))
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
