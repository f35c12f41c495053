#!/usr/bin/env python3
# Stand-in for the Android host (the Xamarin.Android build's resource designer step): reads a
# project's Android Resources/ folder and writes its Resource class, the int ids of every resource
# by type (Resource.Layout.x, Resource.Id.y, Resource.String.z ...), as Xamarin.Android makes it.
#
# Ids are 0x7fTTEEEE: TT the type, EEEE the entry, entries numbered by name. An id can be pinned as
# aapt does, with <public type="id" name="x" id="0x7f090163"/> in a values file; pinned ids keep
# their value and the others skip it. Resource.Styleable holds each <declare-styleable> as an int[]
# of its attribute ids (sorted by id, as aapt sorts them) and an index constant per attribute.
#
# Usage: generate_resource_designer.py --resources DIR --namespace NS [--namespace NS2] --output FILE
import argparse
import os
import re
import sys
import xml.etree.ElementTree as ET

ANDROID_NS = "{http://schemas.android.com/apk/res/android}"

# Android type -> (Resource nested class, type byte of the id).
TYPES = {
    "anim": ("Animation", 0x01),
    "animator": ("Animator", 0x02),
    "array": ("Array", 0x03),
    "attr": ("Attribute", 0x04),
    "bool": ("Boolean", 0x05),
    "color": ("Color", 0x06),
    "dimen": ("Dimension", 0x07),
    "drawable": ("Drawable", 0x08),
    "id": ("Id", 0x09),
    "font": ("Font", 0x0A),
    "integer": ("Integer", 0x0B),
    "layout": ("Layout", 0x0C),
    "menu": ("Menu", 0x0D),
    "mipmap": ("Mipmap", 0x0E),
    "plurals": ("Plurals", 0x0F),
    "raw": ("Raw", 0x10),
    "style": ("Style", 0x11),
    "string": ("String", 0x12),
    "xml": ("Xml", 0x13),
    "interpolator": ("Interpolator", 0x14),
    "transition": ("Transition", 0x15),
}

# The values elements that declare a resource, by the type they declare.
VALUE_ELEMENTS = {
    "string": "string",
    "color": "color",
    "dimen": "dimen",
    "bool": "bool",
    "integer": "integer",
    "string-array": "array",
    "integer-array": "array",
    "array": "array",
    "plurals": "plurals",
    "style": "style",
    "attr": "attr",
}

ID_REFERENCE = re.compile(r"@\+id/([A-Za-z0-9_.]+)")


def field_name(name):
    """A resource name as a C# field: dots (in style names) become underscores."""
    return name.replace(".", "_")


def pascal(name):
    """A framework attribute's name as its Android.Resource.Attribute field (layout_width -> LayoutWidth)."""
    return "".join(part[:1].upper() + part[1:] for part in name.split("_") if part)


def parse_xml(path):
    try:
        return ET.parse(path).getroot()
    except ET.ParseError as error:
        sys.exit("%s: %s" % (path, error))


def collect(resources_dir):
    names = {t: set() for t in TYPES}
    pinned = {}
    styleables = {}

    for folder in sorted(os.listdir(resources_dir)):
        folder_path = os.path.join(resources_dir, folder)
        if not os.path.isdir(folder_path):
            continue
        res_type = folder.split("-")[0]
        for file_name in sorted(os.listdir(folder_path)):
            path = os.path.join(folder_path, file_name)
            if not os.path.isfile(path) or file_name.endswith(".cs"):
                continue
            is_xml = file_name.lower().endswith((".xml", ".axml"))
            if res_type == "values":
                if is_xml:
                    read_values(parse_xml(path), names, pinned, styleables)
                continue
            if res_type not in TYPES:
                continue
            names[res_type].add(file_name.split(".")[0])
            if is_xml:
                for element in parse_xml(path).iter():
                    for value in element.attrib.values():
                        for match in ID_REFERENCE.finditer(value):
                            names["id"].add(match.group(1))
    return names, pinned, styleables


def read_values(root, names, pinned, styleables):
    for element in root:
        tag = element.tag
        name = element.get("name")
        if name is None:
            continue
        if tag == "public":
            res_type = element.get("type")
            if res_type not in TYPES:
                sys.exit("public: unknown type %r for %s" % (res_type, name))
            pinned[(res_type, field_name(name))] = int(element.get("id"), 16)
            names[res_type].add(name)
        elif tag == "item":
            res_type = element.get("type")
            if res_type in TYPES:
                names[res_type].add(name)
        elif tag == "declare-styleable":
            attrs = []
            for attr in element.findall("attr"):
                attr_name = attr.get("name")
                attrs.append(attr_name)
                if not attr_name.startswith("android:"):
                    names["attr"].add(attr_name)
            styleables[name] = attrs
        elif tag in VALUE_ELEMENTS:
            names[VALUE_ELEMENTS[tag]].add(name)
        for descendant in element.iter():
            for value in descendant.attrib.values():
                for match in ID_REFERENCE.finditer(value):
                    names["id"].add(match.group(1))


def assign_ids(names, pinned):
    taken = set(pinned.values())
    if len(taken) != len(pinned):
        sys.exit("public: two resources pinned to the same id")
    ids = {}
    for res_type, (_, type_byte) in TYPES.items():
        entry = 0
        for name in sorted({field_name(n) for n in names[res_type]}):
            key = (res_type, name)
            if key in pinned:
                ids[key] = pinned[key]
                continue
            while (0x7F000000 | (type_byte << 16) | entry) in taken:
                entry += 1
            ids[key] = 0x7F000000 | (type_byte << 16) | entry
            taken.add(ids[key])
            entry += 1
    return ids


def write(output, namespaces, names, ids, styleables):
    lines = [
        "// <auto-generated>",
        "// Written by stubs/Android.Resources/generate_resource_designer.py from the project's",
        "// Resources/ folder, as the Xamarin.Android build writes Resource.designer.cs.",
        "// </auto-generated>",
        "#pragma warning disable 1591",
        "",
        "[assembly: global::Android.Runtime.ResourceDesignerAttribute(\"%s.Resource\", IsApplication = true)]" % namespaces[0],
        "",
    ]
    for namespace in namespaces:
        lines += ["namespace %s" % namespace, "{", "    public partial class Resource", "    {"]
        for res_type, (class_name, _) in sorted(TYPES.items(), key=lambda item: item[1][0]):
            fields = sorted({field_name(n) for n in names[res_type]})
            if not fields:
                continue
            lines += ["        public partial class %s" % class_name, "        {"]
            for name in fields:
                lines.append("            public const int %s = 0x%08X;" % (name, ids[(res_type, name)]))
            lines += ["", "            private %s()" % class_name, "            {", "            }", "        }", ""]
        if styleables:
            lines += ["        public partial class Styleable", "        {"]
            for styleable in sorted(styleables):
                entries = []
                for attr in styleables[styleable]:
                    if attr.startswith("android:"):
                        # Framework attributes come first (their ids are below the app's), by name.
                        entries.append(((0, attr), "global::Android.Resource.Attribute.%s" % pascal(attr[len("android:"):]), attr))
                    else:
                        attr_id = ids[("attr", field_name(attr))]
                        entries.append(((1, attr_id), "0x%08X" % attr_id, attr))
                entries.sort(key=lambda entry: entry[0])
                lines.append("            public static int[] %s = new int[] { %s };" % (field_name(styleable), ", ".join(e[1] for e in entries)))
                for index, entry in enumerate(entries):
                    attr_field = field_name(entry[2].replace("android:", "android_"))
                    lines.append("            public const int %s_%s = %d;" % (field_name(styleable), attr_field, index))
                lines.append("")
            lines += ["            private Styleable()", "            {", "            }", "        }", ""]
        lines += ["        private Resource()", "        {", "        }", "    }", "}", ""]
    text = "\n".join(lines)
    if os.path.exists(output):
        with open(output, encoding="utf-8") as existing:
            if existing.read() == text:
                return
    os.makedirs(os.path.dirname(os.path.abspath(output)), exist_ok=True)
    with open(output, "w", encoding="utf-8") as designer:
        designer.write(text)


def main():
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--resources", required=True, help="the project's Resources folder")
    parser.add_argument("--namespace", action="append", required=True, help="namespace of the Resource class (may repeat)")
    parser.add_argument("--output", required=True, help="the C# file to write")
    args = parser.parse_args()
    names = {t: set() for t in TYPES}
    pinned, styleables = {}, {}
    if os.path.isdir(args.resources):
        names, pinned, styleables = collect(args.resources)
    ids = assign_ids(names, pinned)
    namespaces = [ns for item in args.namespace for ns in item.split(";") if ns.strip()]
    write(args.output, namespaces, names, ids, styleables)


if __name__ == "__main__":
    main()
