layui.config({ base: '/Content/Views/' });
